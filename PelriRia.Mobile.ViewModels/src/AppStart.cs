/*
 * Runs the app's first navigation in a fixed order. It reports any crash from the previous
 * session, initializes and synchronizes the country configuration, and then opens the main or
 * authentication screen depending on whether an account is authenticated. After the screen is
 * shown, and only with internet access, it sends the notification dismiss and tap events queued in
 * secure storage and then deletes them. Failures during that reporting step are caught and logged
 * at Info level. Failures in the earlier steps are not caught here.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Notifications;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Business.Products.Services;
using DevicePlatform = PelriRia.MobileApp.Business.Notifications.DevicePlatform;

namespace PelriRia.Mobile.ViewModels
{
    public class AppStart : MvxAppStart
    {
        private readonly IAccountProvider accountProvider;
        private readonly ICountryConfigService countryConfigService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IModelDataGateway _dataGateway;
        private readonly IProductFileService _productFileService;
        private readonly IFileService _fileService;

        public AppStart(
            IAccountProvider accountProvider,
            ICountryConfigService countryConfigService,
            IMvxApplication app,
            IMvxNavigationService navigationService,
            IModelDataGateway dataGateway,
            IFileService fileService,
            IProductFileService productFileService)
            : base(app, navigationService)
        {
            this.accountProvider = accountProvider;
            this.countryConfigService = countryConfigService;
            _navigationService = navigationService;
            _dataGateway = dataGateway;
            _productFileService = productFileService;
            _fileService = fileService;
        }

        /// <summary>
        /// The crash report and the country configuration sync are both awaited before any screen
        /// is chosen, so the first view opens only after they finish.
        /// </summary>
        protected override async Task NavigateToFirstViewModel(object hint = null)
        {
            await SendCrashIfAppCrashed();
            countryConfigService.Initialize();
            await countryConfigService.Synchronize();
            
            if (accountProvider.IsAuthenticated)
            {
                await _navigationService.Navigate<MainViewModel>();
            }
            else
            {
                await _navigationService.Navigate<AuthenticationViewModel>();
            }
            // The try block covers only notification reporting, which happens after navigation, so
            // a failure there cannot stop the first screen from opening.
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    await ReportNotifications();
                }
            }
            catch(System.Exception e)
            {
                var msg = "Error while sending notifications report. Message:" + e.Message + 
                    "\n Stacktrace = " + e.StackTrace;
                ErrorReportingUtility.Report(msg, 
                    nameof(AppStart), 
                    nameof(NavigateToFirstViewModel),
                    LogLevel.Info);
            }
        }

        private async Task SendCrashIfAppCrashed()
        {
            // Sends nothing when the previous session ended normally. A crash report is sent as
            // its JSON serialization at Info level.
            var crashedLastSession = await Crashes.HasCrashedInLastSessionAsync();
            if (crashedLastSession)
            {
                var crashReport = await Crashes.GetLastSessionCrashReportAsync();
                ErrorReportingUtility.Report("CRASH DURING LAST SESSION. REPORT: " +
                                             JsonConvert.SerializeObject(crashReport), LogLevel.Info);
            }
        }

        private async Task ReportNotifications()
        {
              // Each key holds a JSON array of notification identifiers, or is empty when nothing
              // is queued.
              var dismissedNotifs = await SecureStorage.GetAsync("DismissedNotifications");
              var tappedNotifs = await SecureStorage.GetAsync("TappedNotifications");

             // Only iOS is detected explicitly, so every other runtime platform is reported as
             // Android.
             var platform = DevicePlatform.Android;
             if (Device.RuntimePlatform == Device.iOS)
                 platform = DevicePlatform.iOS;
             
             if (!string.IsNullOrEmpty(dismissedNotifs))
             {
                 var notifList = JsonConvert.DeserializeObject<List<string>>(dismissedNotifs);
                 foreach (var item in notifList)
                 {
                     await NotificationReportService.SendNotificationDismissed(platform, item);
                 }
                 // The stored list is removed only after every item has been sent. If a send
                 // throws, this line is skipped, so the whole list stays and is sent again at a
                 // later launch, including items already delivered.
                 SecureStorage.Remove("DismissedNotifications");
             }

             // Tapped notifications are handled the same way as dismissed ones, but under their
             // own key, so one list can be sent and cleared while the other stays.
             if (!string.IsNullOrEmpty(tappedNotifs))
             {
                 var notifList = JsonConvert.DeserializeObject<List<string>>(tappedNotifs);
                 foreach (var item in notifList)
                 {
                     await NotificationReportService.SendNotificationTapped(platform, item);
                 }
                 SecureStorage.Remove("TappedNotifications");
             }

        }
    }
}
