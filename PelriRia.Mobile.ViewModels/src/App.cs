/*
 * Sets up the app at startup by loading localized text for the device's two-letter UI language and
 * registering that text, a cryptography service, an audio bookmark saver and, on Android only, the
 * media manager in the MvvmCross container. It then clears stored downloading keys and registers
 * AppStart as the custom start.
 */
using MediaManager;
using PelriRia.Mobile.ViewModels.Helpers;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using PelriRia.MobileApp.Services;
using MvvmCross;
using MvvmCross.Localization;
using MvvmCross.Plugin.JsonLocalization;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Globalization;

namespace PelriRia.Mobile.ViewModels
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            // Runs before the custom start is registered, so these registrations already exist
            // when startup navigation resolves its dependencies.
            InitializeText();
            RegisterCustomAppStart<AppStart>();
        }

        private void InitializeText()
        {
            var builder = new LocalizationTextProviderBuilder();
            builder.LoadResources(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            VersionTracking.Track();

            Mvx.IoCProvider.RegisterSingleton<IMvxTextProviderBuilder>(builder);
            Mvx.IoCProvider.RegisterType<ICryptographyService, CryptographyService>();
            Mvx.IoCProvider.RegisterSingleton(builder.TextProvider);
            // The media manager is registered only on Android; other platforms get no registration
            // here.
            if (Device.RuntimePlatform == "Android")
                Mvx.IoCProvider.RegisterSingleton(CrossMediaManager.Current);
            
            Mvx.IoCProvider.RegisterSingleton(() => new AudioBookmarkSaver());

            var fileService = Mvx.IoCProvider.Resolve<IProductFileService>();
            // Runs on every launch.
            fileService.ClearDownloadingKeys();
        }
    }
}
