using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using MvvmCross;
using MvvmCross.ViewModels;
using PelriRia.MobileApp.AndroidBase.Services;
using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class PushTests
    {
        readonly StartedApp app;

        public PushTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void ThePushTokenReachesTheApiAndANotificationDismissedOfflineIsReportedAtTheNextStart()
        {
            app.SignIn();
            Assert.Equal("fcm-" + AndroidHost.DeviceId, app.ApiState().Accounts.Single(a => a.Email == "reader@example.com").PushToken);

            var phone = app.Phone;
            var id = Regex.Match(phone.Execute("push {\"title\": \"Later\", \"body\": \"A note\", \"data\": {\"NotifId\": \"51\"}}"), @"notification#(\d+):").Groups[1].Value;
            phone.Execute("offline");
            phone.Execute("dismiss notification#" + id);
            phone.Execute("online");
            app.SignOut();

            // The next start: the app sets its folders up again (and clears old ones), then its start runs again, online.
            _ = new StorageDirectories().AppDataFolder;
            AndroidHost.RunOnUiThread(() => Mvx.IoCProvider.Resolve<IMvxAppStart>().Start()).Wait();
            app.Screen("activity AuthenticationView");
            Assert.Contains(app.ApiState().Records, r => r.Kind == "notificationDismissed" && (string)r.Body["NotificationId"] == "51");
        }
    }
}
