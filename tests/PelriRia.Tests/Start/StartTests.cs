/*
 * Checks the app's start: the authentication screen shown to a signed-out phone, and a signed-in
 * phone starting again while the API cannot be reached. The second test reruns the app's start on
 * the UI thread inside WhileTheApiIsDown, which starts the API again on the same port afterwards.
 */
using Android.App;
using MvvmCross;
using MvvmCross.ViewModels;
using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class StartTests
    {
        readonly StartedApp app;

        public StartTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void TheAppStartsOnTheAuthenticationScreen()
        {
            // Every Phone test ends on the authentication screen, so this holds in any test order.
            var screen = app.Phone.Execute("screen");

            Assert.StartsWith("activity AuthenticationView (AuthenticationViewModel)", screen);
            Assert.Contains("signInButton Button \"Sign in\"", screen);
            Assert.Contains("signUpButton Button \"Sign up\"", screen);
        }

        [Fact]
        public void ASignedInPhoneWhoseBackEndCannotBeReachedStartsOnItsCachedHome()
        {
            app.SignIn();
            app.WhileTheApiIsDown(() =>
            {
                AndroidHost.RunOnUiThread(() => Mvx.IoCProvider.Resolve<IMvxAppStart>().Start()).Wait();
                // The extra 2 s wait and second screen catch a crash that shows only after the
                // home first appears.
                var home = app.Screen("activity MainActivity") + app.Phone.Execute("wait 2") + app.Phone.Execute("screen");
                Assert.Contains("homeRecyclerView#0 ShelfPushView", home);
                Assert.DoesNotContain("crash:", home);
            });
            app.SignOut();
        }
    }
}
