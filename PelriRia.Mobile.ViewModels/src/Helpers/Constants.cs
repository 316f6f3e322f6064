/*
 * String keys shared across the app. The first group names messages for busy state, login and
 * logout, notifications, purchases, seeking and product display. The rest are keys for stored
 * values: notification tracking, license and country checks, the messaging token and its last
 * update, pending notification actions and the last user id.
 */
namespace PelriRia.Mobile.ViewModels.Helpers
{
    public class Constants
    {
        public const string MakeHomeViewModelBusy = "HomeBusy";
        public const string FacebookLoginMessage = "LaunchFacebookLogin";
        public const string HandleNotificationMessage = "HandleNotification";
        public const string FacebookLogoutMessage = "FacebookLogout";

        public const string StartInappPurchase = "InappPurchaseMessage";

        public const string IsBusyChanged = "IsBusyChangedMessage";
        public const string CanSeekChanged = "CanSeekChangedMessage";

        public const string ShowProductFromWebView = "ShowProduct";
        /// <summary>
        /// NotificationsHandler passes this key to the report service as the cache for taps
        /// recorded while offline.
        /// </summary>
        public const string TappedNotificationsKey = "TappedNotifications";
        public const string DismissedNotificationsKey = "DismissedNotifications";
        public const string LastLicenseCheckKey = "LastLicenseCheck";
        public const string LastCountryCodeKey = "LastCountryCode";
        public const string FirebaseCloudMessagingTokenKey = "FCM_Token";
        public const string LastFirebaseCloudMessagingTokenAPIUpdateKey = "FCM_Token_Last_Update";
        /// <summary>
        /// NotificationsHandler writes this key and the next one as "True" or "False" through
        /// bool.ToString, and it stores the pending product record under
        /// PendingProductNotificationModel as JSON.
        /// </summary>
        public const string PendingEmailNotificationKey = "PendingEmailNotif";
        public const string HasPendingProductNotification = "PendingProductNotif";
        public const string PendingProductNotificationModel = "PendingProductNotifModel";
        public const string LastUserIdKey = "LastUserId";
    }
}
