/*
 * Creates notification channels, posts notifications and stores the push token. NotifyUser
 * attaches the caller's data as ASCII JSON bytes under the "NotifData" extra, both to the tap
 * intent for MainActivity and to a dismissal broadcast. It then builds an auto-cancelling
 * notification with an optional downloaded picture. ViewHelpers.HandleNotificationIntent reads the
 * tap side, so the extra key and the { Data = ... } JSON shape must match it.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.App;
using Java.Net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using PelriRia.MobileApp.Android;
using PelriRia.MobileApp.Android.Views;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.Android.Utilities
{
    public static class NotificationsUtilities
    {
        public const string MainNotificationChannelId = "PelririaChannel#449";
        public const string MainNotificationChannelName = "PelririaMainNotificationChannel";
        public const string DownloadNotificationChannelId = "PelririaDownloadChannel#789";
        public const string DownloadNotificationChannelName = "PelririaDownloadsNotificationChannel";

        public const string RequestEmailNotificationIntentFlag = "send_email";

        public const string OpenURLNotificationIntentFlag = "open_url";

        public const string NotificationsClickActionIntentFlag = "CLICK_ACTION";

        public const string NotificationDismissedIntentFlag = "com.pelriria.app.notification_dismissed";

        public const string ActionInDataIntentFlag = "action_in_data";

        public static void CreateNotificationChannel(Context context, NotificationImportance notificationImportance = NotificationImportance.High, string notifChannelId = MainNotificationChannelId, string notifChannelName = MainNotificationChannelName)
        {
            // Channels exist only from API 26; on older versions this call does nothing, and the
            // channel id is only passed to the builder.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                NotificationChannel notificationChannel = new NotificationChannel(
                    notifChannelId,
                    notifChannelName,
                    notificationImportance)
                {
                    LightColor = PelriRia.MobileApp.Android.Resource.Color.colorAccent
                };
                notificationChannel.SetShowBadge(true);

                NotificationManager notificationManager =
                    (NotificationManager)context.GetSystemService(Context.NotificationService);
                notificationManager.CreateNotificationChannel(notificationChannel);
            }
        }

        private static PendingIntent CreateNotificationDismissedIntent(Context context, object data)
        {
            // The dismissal broadcast is addressed only by its action string, so a receiver must
            // register for that action to get it.
            Intent notificationDismissedIntent = new Intent(NotificationDismissedIntentFlag);

            if (data != null)
            {
                // Uses the same { Data = ... } JSON wrapper as the tap intent.
                var jsonData = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(new { Data = data }));
                notificationDismissedIntent.PutExtra("NotifData", jsonData);
            }

            // The random request code, 0 to 99999, keeps pending intents for different
            // notifications from usually matching, so UpdateCurrent does not overwrite one
            // notification's extras with another's.
            int randomIntentCode = new Random().Next(100000);
            return PendingIntent.GetBroadcast(context, randomIntentCode, notificationDismissedIntent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);
        }
        /// <summary>
        /// Each call posts a notification under a random id from 0 to 99999, so repeated calls add
        /// notifications instead of replacing one.
        /// </summary>
        public static void NotifyUser(string title, string message, string channelId = "", Context context = null, Dictionary<string, string> intentData = null, string imageUrl = null)
        {
            if (context == null)
            {
                context = Application.Context;
            }
            if (String.IsNullOrWhiteSpace(channelId))
            {
                channelId = NotificationsUtilities.MainNotificationChannelId;
            }
            Intent notificationIntent = new Intent(context, typeof(MainActivity));
            notificationIntent.SetFlags(ActivityFlags.SingleTop);

            if (intentData != null)
            {
                // ASCII encoding matches the ASCII decoding in
                // ViewHelpers.HandleNotificationIntent; characters outside ASCII become '?'.
                var jsonData = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(new { Data = intentData }));
                notificationIntent.PutExtra("NotifData", jsonData);
            }

            int randomIntentCode = new Random().Next(100000);
            int randomNotificationCode = new Random().Next(100000);

            PendingIntent pendingIntent = PendingIntent.GetActivity(context, randomIntentCode, notificationIntent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);
            PendingIntent notificationDismissedIntent = CreateNotificationDismissedIntent(context, intentData);

            Bitmap icon = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.appLogo);

            // Each notification is marked as the group summary of a group named after its channel,
            // and auto-cancel removes it when tapped.
            var notification =
                new NotificationCompat.Builder(context,
                    channelId)
                    .SetContentTitle(title)
                    .SetContentText(message)
                    .SetContentIntent(pendingIntent)
                    .SetDeleteIntent(notificationDismissedIntent)
                    .SetGroupSummary(true)
                    .SetGroup(channelId)
                    .SetAutoCancel(true)
                    .SetSmallIcon(Resource.Mipmap.app_logo);
            // If the image download fails, the error is reported and the notification is still
            // posted without the picture.
            try
            {
                if (!String.IsNullOrEmpty(imageUrl))
                {
                    // The image is fetched synchronously on the calling thread before the
                    // notification is posted.
                    var url = new URL(imageUrl);

                    var httpConnection = (HttpURLConnection)url.OpenConnection();
                    httpConnection.DoInput = true;
                    httpConnection.Connect();
                    Bitmap image = BitmapFactory.DecodeStream(httpConnection.InputStream);

                    var style = new NotificationCompat.BigPictureStyle().BigPicture(image).SetSummaryText(message);
                    httpConnection.Dispose();

                    notification.SetStyle(style);
                }
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report("### Error while adding large image to notification ImageURL: " + imageUrl + "Exception: " + JsonConvert.SerializeObject(ex));
            }

            // The timestamp, in milliseconds since the epoch, sets where this notification sorts
            // among the others.
            notification.SetWhen(Java.Lang.JavaSystem.CurrentTimeMillis());
            var notif = notification.Build();

            var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);

            notificationManager.Notify(randomNotificationCode, notif);
        }

        /// <summary>
        /// Stores the token in secure storage under a fixed key, replacing any earlier value.
        /// </summary>
        public static async Task SaveFirebaseToken(string token)
        {
            await Xamarin.Essentials.SecureStorage.SetAsync("FCM_Token", token);
        }
    }
}
