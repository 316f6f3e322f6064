/*
 * An MvvmCross splash activity base that exposes two Java-callable methods through Export: one
 * sets the service mocking URL and one wipes the app's data directory.
 */
using System.IO;
using Android.Content.PM;
using Android.OS;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Views;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.AndroidBase.Helpers;
using Java.Interop;

namespace PelriRia.MobileApp.AndroidBase
{
    public class SplashScreenActivityBase : MvxSplashScreenActivity
    {
        /// <summary>
        /// When no resource id is given, 0 is passed through to the base class.
        /// </summary>
        protected SplashScreenActivityBase(int resourceId = 0) : base(resourceId)
        {
        }

        [Export("MockServiceUrl")]
        public void MockServiceUrl(string url)
        {
            Config.ServiceMockingUrl = url;
        }

        [Export("ClearDataDirectory")]
        public void ClearDataDirectory()
        {
            var fileService = new AndroidFileService();
            var dataPath = fileService.GetDataPath();
            // Recursively deletes the whole personal data folder and everything the app stored in
            // it.
            Directory.Delete(dataPath, true);
        }
    }
}
