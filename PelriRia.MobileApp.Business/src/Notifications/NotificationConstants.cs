/*
 * Shared string names for push-notification payloads. They cover the title, body and image fields,
 * a marker for an empty payload, the APNs collapse-id key, and the keys carried inside the data
 * section. NotificationUtil reads NotificationTypeDataName, whose value must be a NotificationType
 * member name.
 */
namespace PelriRia.MobileApp.Business.Notifications
{
    public class NotificationConstants
    {
        public const string NotificationDataPropertyName = "Data";
        public const string NotificationTitlePropertyName = "Title";
        public const string NotificationBodyPropertyName = "Body";
        public const string ImageURLDataName = "Image";
        public const string EmptyDataPayload = "Empty";
        public const string iOSNotificationIdName = "apns_collapse_id";
        /* Data sent within push notification  */
        public const string NotificationTypeDataName = "NotificationType";
        public const string NotificationIdName = "NotifId";
        public const string URLDataName = "URL";
        public const string OpenProductPageAction = "OpenProductPage";
        public const string ProductIdDataName = "ProductId";
        public const string NotificationActionDataName = "ActionInData";
        public const string ClickWakedupApp = "WakedupApp";
        public const string NotifDataInAppName = "NotifData";
    }
}
