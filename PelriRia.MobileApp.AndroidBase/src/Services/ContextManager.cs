/*
 * Returns the activity that MvvmCross currently tracks as topmost, resolving the tracker from the
 * IoC container on every call so the result follows activity changes.
 */
using Android.Content;
using Android.Views;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class ContextManager : IContextManager
    {
        public Context GetCurrentContext()
        {
            var currentTopActivityService = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            return currentTopActivityService.Activity;
        }
    }
}
