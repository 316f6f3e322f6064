using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using MvvmCross;
using MvvmCross.ViewModels;
using PelriRia.Mobile.ViewModels.Helpers;
using PelriRia.MobileApp.AndroidBase.Services;
using Xamarin.Essentials;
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
            // A data-only message (no notification part) is shown too.
            Assert.Matches(@"notification#\d+:", phone.Execute("push {\"data\": {\"NotifId\": \"50\", \"Empty\": \"1\"}}"));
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

        [Fact]
        public void CancelOnTheEMailPromptLetsTheHomeLoadAndTheTapBeReportedAndTheRequestIsNotAskedAgain()
        {
            // An e-mail request still pending (its prompt was open when the app closed) is asked again when the home opens.
            SecureStorage.SetAsync(Constants.PendingEmailNotificationKey, true.ToString()).Wait();
            app.SignIn();
            var phone = app.Phone;
            Assert.Contains("\"Complete your profile\"", app.Screen("activity MainActivity"));
            CancelEachPrompt();
            app.ScreenShowing("homeRecyclerView#0 ShelfPushView");

            var id = Regex.Match(phone.Execute("push {\"title\": \"Your e-mail\", \"body\": \"Tell us\", \"data\": {\"NotifId\": \"78\", \"NotificationType\": \"RequestEmail\"}}"), @"notification#(\d+):").Groups[1].Value;
            phone.Execute("tap notification#" + id);
            CancelEachPrompt();
            for (var i = 0; i < 30 && !app.ApiState().Records.Any(r => r.Kind == "notificationTapped" && (string)r.Body["NotificationId"] == "78"); i++)
                phone.Execute("wait 0.5");
            Assert.Contains(app.ApiState().Records, r => r.Kind == "notificationTapped" && (string)r.Body["NotificationId"] == "78");
            app.SignOut();

            app.SignIn();
            Assert.DoesNotContain("\"Complete your profile\"", phone.Execute("wait 1") + phone.Execute("screen"));
            app.SignOut();
        }

        /// <summary>Cancels the e-mail prompts on the screen (the home asks both when it starts and when it appears).</summary>
        void CancelEachPrompt()
        {
            for (var i = 0; i < 5 && (app.Phone.Execute("wait 0.5") + app.Phone.Execute("screen")).Contains("\"Complete your profile\""); i++)
                app.Phone.Execute("tap Cancel");
        }
    }
}
