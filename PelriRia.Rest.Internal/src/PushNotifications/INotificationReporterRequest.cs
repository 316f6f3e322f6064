/*
 * Declares three reports for push notification events (received, tapped and dismissed) with
 * identical parameter lists: notification id, user id and platform as strings, and the report time
 * as a DateTime.
 */
using System;
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.PushNotifications
{
    public interface INotificationReporterRequest : IPelriRiaRequest
    {
        Task SendNotificationReceived(string notificationId, string userId, string platform, DateTime dateReported);
        Task SendNotificationTapped(string notificationId, string userId, string platform, DateTime dateReported);
        Task SendNotificationDismissed(string notificationId, string userId, string platform, DateTime dateReported);
    }
}
