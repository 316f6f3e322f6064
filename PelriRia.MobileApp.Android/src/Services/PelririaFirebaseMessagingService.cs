/*
 * Handles Firebase Cloud Messaging events for the app. A refreshed registration token is saved,
 * and every incoming message is shown as a local notification built from its title, body, full
 * data payload and an optional image URL. When the data carries an Empty or NotificationType key,
 * a foreground service is then started with a bundle asking it to report that notification as
 * received, identified by its NotifId value.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Firebase.Messaging;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Business.Notifications;
using PelriRia.MobileApp.Business.Reporting;
using System;

namespace PelriRia.MobileApp.Android.Services
{
    /// <summary>
    /// Receives FCM messaging events; not exported, so only the app and the Firebase library can
    /// start it.
    /// </summary>
    [Service(Exported = false)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class PelririaFirebaseMessagingService : FirebaseMessagingService
    {
        // Empty or whitespace tokens are skipped. The base handler runs in every case, after the
        // save completes when one was started.
        public override async void OnNewToken(string token)
        {
            if (!string.IsNullOrWhiteSpace(token))
            {
                await NotificationsUtilities.SaveFirebaseToken(token);
            }

            base.OnNewToken(token);
        }

        public override async void OnMessageReceived(RemoteMessage message)
        {
            // Data keys are matched case-insensitively for Image and NotifId, but "Empty" and
            // "NotificationType" must match exactly.
            var data = message.Data.ToDictionary(KeyValuePair => KeyValuePair.Key, kv => kv.Value);

            // Null for data-only messages, hence the null-conditional reads of Title and Body
            // below.
            var notification = message.GetNotification();
            var containsEmpty = data.ContainsKey("Empty");
            var containsImage = data.Keys.Any(k => k.ToLower() == "Image".ToLower());
            var containsId = data.Keys.Any(k => k.ToLower() == "NotifId".ToLower());

            string image = null;
            string notifId = null;
            if (containsImage)
            {
                // The data dictionary is case-sensitive, so both Image and image can be present;
                // the first one enumerated wins.
                image = data.FirstOrDefault(kv => kv.Key.ToLower() == "Image".ToLower()).Value;
            }
            if (containsId)
            {
                notifId = data.FirstOrDefault(kv => kv.Key.ToLower() == "NotifId".ToLower()).Value;
            }

            // All three branches post the same notification. Empty is checked first, and only the
            // first two branches fall through to the receipt report.
            if (containsEmpty)
            {
                NotificationsUtilities.NotifyUser(notification?.Title, notification?.Body, "", intentData: data, imageUrl: image);
            }
            else if (data.ContainsKey("NotificationType"))
            {
                var domaine = NotificationUtil.GetNotificationType(data);
                NotificationsUtilities.NotifyUser(notification?.Title, notification?.Body, "", intentData: data, imageUrl: image);
            }
            else
            {
                // Messages without Empty or NotificationType are shown but send no receipt report.
                NotificationsUtilities.NotifyUser(notification?.Title, notification?.Body, "", intentData: data, imageUrl: image);
                base.OnMessageReceived(message);
                return;
            }

            try
            {
                var bundle = new Bundle();
                // notifId stays null when the message had no NotifId key.
                bundle.PutString("NotifId", notifId);
                bundle.PutString("NotifReportAction", "NotifReceived");
                // The receipt report runs as a foreground service so it can finish after this
                // callback returns.
                ViewHelpers.YSStartForegroundServiceCompat<NotificationReportForegroundService>(this, bundle, "StartNotifReport");
            }
            catch(Exception exception)
            {
                // A failure to start the report is logged and swallowed, so the base handler below
                // still runs.
                var errorMessage = "### Android: Error while starting Notification received report.\n"
                                + "MESSAGE: " + exception.Message + "STACKTRACE: " + exception.StackTrace;

                ErrorReportingUtility.Report(errorMessage, nameof(PelririaFirebaseMessagingService), nameof(OnMessageReceived), LogLevel.Error);
            }

            base.OnMessageReceived(message);
        }
    }
}
