using Android.App;
using MvvmCross.Platforms.Android.Views;
using PelriRia.Mobile.ViewModels;
using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class SignInTests
    {
        readonly StartedApp app;

        public SignInTests(StartedApp app)
        {
            this.app = app;
        }

        [Fact]
        public void SignInWithEmailAndPasswordReachesTheMainScreenAndSignOutReturnsToAuthentication()
        {
            var phone = app.Phone;
            phone.Execute("tap signInButton");
            phone.Execute("type emailEditText reader@example.com");
            phone.Execute("type passwordEditText wrong-pass");
            phone.Execute("tap validateButton");
            var signIn = (SignInViewModel)((MvxActivity)AndroidHost.TopActivity).ViewModel;
            Assert.Contains($"errorTextView TextView \"{signIn.LocalizedText("Error_InvalidEmailPassword")}\"", phone.Execute("screen"));

            phone.Execute("type passwordEditText reader-pass-1");
            phone.Execute("done passwordEditText");
            Assert.StartsWith("activity MainActivity (MainViewModel)", phone.Execute("screen"));

            phone.Execute("tap home");
            // The back end's logout is called at the API stand-in: no error report.
            Assert.DoesNotContain("error report", phone.Execute("tap fragment_ys_menu_logout") + phone.Execute("wait 1"));
            Assert.StartsWith("activity AuthenticationView (AuthenticationViewModel)", phone.Execute("screen"));
        }
    }
}
