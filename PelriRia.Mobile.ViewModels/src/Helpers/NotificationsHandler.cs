/*
 * Handles a tapped push notification. It reads the type from the data dictionary, then opens a URL
 * in the browser, prompts for an e-mail, or navigates to a product page. E-mail and product
 * actions are first recorded as pending in SecureStorage. When the payload carries a notification
 * id, the tap is reported directly if there is internet access and cached otherwise. Exceptions
 * raised inside the try are reported at Info level and not rethrown.
 */
using MvvmCross;
using MvvmCross.Navigation;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Threading.Tasks;
using Xamarin.Essentials;
using PelriRia.Mobile.ViewModels.Models;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.Mobile.ViewModels.Resources;
using PelriRia.Mobile.ViewModels.ViewModels;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Notifications;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Services;
using Newtonsoft.Json;
using Xamarin.Forms;
using NotificationType = PelriRia.MobileApp.Business.Notifications.NotificationType;
using DevicePlatform = PelriRia.MobileApp.Business.Notifications.DevicePlatform;

namespace PelriRia.Mobile.ViewModels.Helpers
{
    public class NotificationsHandler
    {
        public static async Task HandleNotificationClick(NotificationDataModel data)
        {
            var type = data.Data.GetNotificationType();
            string notifId = null;

            // Matches the key without regard to case, so "notifid" and "NOTIFID" both count. This
            // and the type lookup run before the try, so their exceptions reach the caller.
            bool containsId = data.Data.Keys.Any(k => k.ToLower() == "NotifId".ToLower());
            if (containsId) notifId = data.Data.FirstOrDefault(kv => kv.Key.ToLower() == "NotifId".ToLower()).Value;
            try
            {
                switch (type)
                {
                    case NotificationType.OpenUrl:
                        // The indexer throws when "URL" is absent, and a malformed URL makes the
                        // Uri constructor throw; the catch below reports both.
                        await HandleOpenURLNotification(data.Data["URL"]);
                        break;
                    case NotificationType.RequestEmail:
                        // The pending flag is stored as "True" before the prompt opens and is
                        // cleared only by a send or a cancel.
                        await SecureStorage.SetAsync(Constants.PendingEmailNotificationKey, true.ToString());

                        await HandleRequestEmailNotification();
                        break;
                    case NotificationType.ActionInData:
                        // Any other ActionInData value does nothing here, yet the tap is still
                        // reported below.
                        if (data.Data["ActionInData"] == "OpenProductPage")
                        {
                            await SecureStorage.SetAsync(Constants.HasPendingProductNotification, true.ToString());
                            var productId = data.Data["ProductId"];
                            var prodNot = new PendingOpenProductNotificationModel { ProductId = productId, NotificationId = notifId };
                            await SecureStorage.SetAsync(Constants.PendingProductNotificationModel, Newtonsoft.Json.JsonConvert.SerializeObject(prodNot));

                            // On Android with WakedupApp present, navigation is not done here;
                            // only the pending record written above remains.
                            if (Device.RuntimePlatform == Device.Android && data.Data.ContainsKey("WakedupApp"))
                            {
                                break;
                            }

                            // Convert.ToInt32 throws on a non-numeric id, which the catch reports.
                            await HandleOpenProductPageNotification(Convert.ToInt32(productId));

                        }
                        break;
                }

                // The report runs after any notification type, including types with no case above.
                if (containsId)
                {
                    var platform = DevicePlatform.Android;
                    // Every platform other than iOS is reported as Android.
                    if (Device.RuntimePlatform == Device.iOS) platform = DevicePlatform.iOS;
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        await NotificationReportService.SendNotificationTapped(platform, notifId, await SecureStorage.GetAsync(Constants.LastUserIdKey));
                    else
                        await NotificationReportService.CacheTappedNotification(notifId, Constants.TappedNotificationsKey);
                }
            }
            catch (System.Exception e)
            {
                var errMessage = $"### Push Notification handeling Error occured when a notification was tapped. Message:{e.Message}, StackTrace: {e.StackTrace}";
                ErrorReportingUtility.Report(errMessage, PelriRia.MobileApp.Business.Reporting.LogLevel.Info);
            }
        }
        /// <summary>
        /// Opens SingleProductViewModel with only the id and the notification-scenario flag set, so
        /// no serialized products or search argument are passed.
        /// </summary>
        public static Task HandleOpenProductPageNotification(int productId)
        {
            var _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            ProductViewModelParameters parameters = new ProductViewModelParameters(productId, null, null, true);
            return _navigationService.Navigate<ProductViewModelParameters>(typeof(SingleProductViewModel), parameters);
        }

        private static Task HandleOpenURLNotification(string url)
        {
            return Browser.OpenAsync(new Uri(url), BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// Asks for an e-mail and sends it for the current account. Cancel ends here, its callback
        /// having cleared the pending flag. An invalid entry shows an alert whose OK button asks
        /// again, for as long as the entries stay invalid.
        /// </summary>
        public static async Task HandleRequestEmailNotification()
        {
            IDialogService dialogplatformService = Mvx.IoCProvider.Resolve<IDialogService>();
            var initializerService = Mvx.IoCProvider.Resolve<IUserAPIInitializerService>();
            string email = await dialogplatformService.ShowTextPromptDialog(TextResources.RequestEmailTitle, TextResources.RequestEmailDescription, TextResources.EmailPlaceHolder, TextResources.OkButtonText, TextResources.CancelButtonText, async () => { await SecureStorage.SetAsync(Constants.PendingEmailNotificationKey, false.ToString()); });
            if (email == null)
                return;
            if (IsValidEmail(email))
            {
                var accProv = Mvx.IoCProvider.Resolve<IAccountProvider>();
                // Sends with the current account's id and token. The flag is cleared only after
                // the send completes, so if the send throws, the flag stays "True".
                await initializerService.SendUserEmail(email, accProv.CurrentAccount.Id, accProv.CurrentAccount.Token);
                await SecureStorage.SetAsync(Constants.PendingEmailNotificationKey, false.ToString());

            }
            else
            {
                // The alert is not awaited, so this call returns at once and the new prompt runs
                // from the alert's OK callback.
                dialogplatformService.ShowAlertDialog(TextResources.EmailValidationError, TextResources.EmailValidationErrorDescription, TextResources.OkButtonText, async () => await HandleRequestEmailNotification());
            }
        }

        private static bool IsValidEmail(string email)
        {
            try
            {
                var addr = new MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
    }
}
