/*
 * Handles the broadcast raised when a notification is dismissed, decoding the notification's JSON
 * payload from the intent and recording the dismissal by its NotifId. With internet access it
 * hands the id to a foreground service that reports it; offline it caches the id under the
 * DismissedNotifications key instead. Any failure while decoding or dispatching is sent to error
 * reporting rather than thrown out of the receiver.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;

using Newtonsoft.Json;

using Xamarin.Essentials;

using PelriRia.Mobile.ViewModels.Models;
using PelriRia.MobileApp.Android.Services;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Business.Notifications;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.Android.BroadcastsReceivers
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { "com.pelriria.app.notification_dismissed" })]
    public class NotificationDismissedReceiver : BroadcastReceiver
    {
        public override async void OnReceive(Context context, Intent intent)
        {
            var bytes = intent.GetByteArrayExtra("NotifData");
            // An intent without the NotifData extra is ignored.
            if (bytes != null)
            {
                try
                {
                    // The payload bytes are read as ASCII text and then parsed as JSON into the
                    // notification model.
                    var data_json = Encoding.ASCII.GetString(bytes);
                    var notificationDataObject = JsonConvert.DeserializeObject<NotificationDataModel>(data_json);
                    
                    var uid = await SecureStorage.GetAsync("LastUserId");
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        // The bundle tells the service which notification to report and which
                        // report action to run, here a dismissal.
                        var bundle = new Bundle();
                        bundle.PutString("NotifId", notificationDataObject.Data["NotifId"]);
                        bundle.PutString("NotifReportAction", "NotifDismissed");
                        context.YSStartForegroundServiceCompat<NotificationReportForegroundService>(bundle, "StartNotifReport");
                    }
                    else
                    {
                        // Offline, the id is only stored under the DismissedNotifications key and
                        // no service is started.
                        await NotificationReportService.CacheDismissedNotification(notificationDataObject.Data["NotifId"], "DismissedNotifications");
                    }
                }
                catch (Exception err)
                {
                    ErrorReportingUtility.Report("### Error while sending dissmiss notification response to API " + err.Message + ", " + err.StackTrace);
                }
            }
        }
    }
}
