/*
 * Sends a received, tapped or dismissed notification report while running as a foreground service.
 * OnStartCommand copies the notification id and report action from the intent into fields, shows
 * an ongoing notification, and then posts two callbacks to a handler created in OnCreate: first
 * the report runnable, then StopForeground. The runnable reads the fields when it runs, so they
 * must be set before posting, and a later start overwrites them.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Android.Views;
using PelriRia.MobileApp.Business.Notifications;
using PelriRia.MobileApp.Business.Reporting;
using System.Threading.Tasks;

namespace PelriRia.MobileApp.Android.Services
{
    [Service]
    public class NotificationReportForegroundService : Service
    {
        private static readonly string TAG = typeof(NotificationReportForegroundService).FullName;

        private bool _isStarted;

        private Handler _handler;
        /// <summary>
        /// This is an async lambda wrapped as an Action, so Post only starts it and does not wait
        /// for the report; failures are caught inside and sent to error reporting.
        /// </summary>
        private Action _runnable;
        
        private string _reportAction;
        private string _notifId;

        public override void OnCreate()
        {
            base.OnCreate();

            _handler = new Handler();

            _runnable = new Action(async () =>
            {
                try
                {
                    await PerformReport(_reportAction, _notifId);
                }
                catch (Exception ex)
                {
                    ErrorReportingUtility.Report(ex, nameof(PerformReport), nameof(NotificationReportForegroundService));
                }

            });
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Intent can be null when the system restarts a sticky service.
            if (intent != null && intent.Action.Equals(AndroidConstants.StartNotificationReportService))
            {
                Bundle extras = intent.Extras;

                // PerformReport treats this value as the product id.
                _notifId = intent.GetStringExtra("NotifId");
                _reportAction = intent.GetStringExtra(AndroidConstants.NotifReportActionName);
        
                RegisterForegroundService();

                _handler.Post(_runnable);

                // Runs once the report runnable returns at its first await, so foreground state
                // ends about five seconds before the report is sent.
                _handler.Post(() => { StopForeground(true); });

                _isStarted = true;
            }

            // Sticky lets the system recreate the service, possibly with a null intent, which the
            // check above skips.
            return StartCommandResult.Sticky;
        }

        public override void OnDestroy()
        {
            // Removes the report callback if it is still queued; a callback that has already
            // started keeps running.
            _handler.RemoveCallbacks(_runnable);
            base.OnDestroy();
        }

        async Task PerformReport(string notifReportAction, string notifId)
        {
            // After a fixed five-second wait, a report is sent only if the action matches one of
            // the three constants.
            await Task.Delay(TimeSpan.FromSeconds(5));

            if (notifReportAction.Equals(AndroidConstants.NotificationReceivedAction))
            {
                string productId = notifId; //We are using ProductId as pushId
                // Secure storage returns null when no user id was stored.
                string userId = await Xamarin.Essentials.SecureStorage.GetAsync("LastUserId");
                await NotificationReportService.SendNotificationReceived(DevicePlatform.Android, productId, userId);
            }
            else if (notifReportAction.Equals(AndroidConstants.NotificationTappedAction))
            {
                string productId = notifId; //We are using ProductId as pushId
                string userId = await Xamarin.Essentials.SecureStorage.GetAsync("LastUserId");
                await NotificationReportService.SendNotificationTapped(DevicePlatform.Android, productId, userId);
            }
            else if (notifReportAction.Equals(AndroidConstants.NotificationDismissedAction))
            {
                string productId = notifId; //We are using ProductId as pushId
                string userId = await Xamarin.Essentials.SecureStorage.GetAsync("LastUserId");
                await NotificationReportService.SendNotificationDismissed(DevicePlatform.Android, productId, userId);
            }
        }

        void RegisterForegroundService()
        {
            Intent parentIntent = new Intent(this, typeof(MainActivity));
            parentIntent.SetFlags(ActivityFlags.SingleTop);

            int randomIntentCode = new Random().Next(100000);
            int randomNotificationCode = new Random().Next(100000);

            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, parentIntent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);

            // The fixed notification id lets StartForeground and StopForeground address the same
            // ongoing notification; tapping it opens MainActivity.
            var notification = new Notification.Builder(this, NotificationsUtilities.MainNotificationChannelId)
                .SetContentTitle(Resources.GetString(Resource.String.app_name))
                .SetContentText("Sync...")
                .SetSmallIcon(Resource.Mipmap.app_logo)
                .SetContentIntent(pendingIntent)
                .SetOngoing(true)
                .Build();

            // Enlist this instance of the service as a foreground service
            StartForeground(AndroidConstants.NotificationReportServiceNotificationId, notification);
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }
}
