/*
 * Holds the intent actions, extra keys and foreground notification id that the report service, its
 * callers and the download launcher share. Both sides of each intent must use the same string, so
 * change these together.
 */
namespace PelriRia.MobileApp.Android.Utilities
{
    public class AndroidConstants
     {
        public const string StartNotificationReportService = "StartNotifReport";
        public const string ProductExtra = "ProductExtra";
        public const string ProductDownloadServiceExtra = "ProductDownloadServiceExtra";
        public const string StartProductDownloadService = "StartProdDownloadService";
        public const string StopNotificationReportService = "StopNotifReport";
        public const int NotificationReportServiceNotificationId = 1569;
        public const string NotifReportActionName = "NotifReportAction";
        public const string NotificationReceivedAction = "NotifReceived";
        public const string NotificationDismissedAction = "NotifDismissed";
        public const string NotificationTappedAction = "NotifTapped";


    }
}
