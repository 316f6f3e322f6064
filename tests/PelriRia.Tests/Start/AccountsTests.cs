using Android.App;
using MvvmCross.Platforms.Android.Views;
using PelriRia.Mobile.ViewModels;
using Xunit;

namespace PelriRia.Tests.Start
{
    [Collection("Phone")]
    public class AccountsTests
    {
        readonly StartedApp app;

        public AccountsTests(StartedApp app)
        {
            this.app = app;
        }

        /// <summary>
        /// Expected texts are localized through the top activity's own view model, so the
        /// assertions follow the app's language.
        /// </summary>
        static T ViewModel<T>() => (T)((MvxActivity)AndroidHost.TopActivity).ViewModel;

        [Fact]
        public void SignUpOfANewEmailReachesTheMainScreenAndTheSameEmailAgainShowsTheDuplicatedEmailError()
        {
            var phone = app.Phone;
            phone.Execute("tap signUpButton");
            phone.Execute("type emailEditText new.reader@example.com");
            phone.Execute("tap validateButton");
            Assert.StartsWith("activity MainActivity (MainViewModel)", phone.Execute("screen"));
            phone.Execute("tap home");
            // Signing out returns to authentication, where the second sign-up starts.
            phone.Execute("tap fragment_ys_menu_logout");

            // The account now exists at the API stand-in: a second sign-up gets its field error.
            phone.Execute("tap signUpButton");
            phone.Execute("type emailEditText new.reader@example.com");
            // "done" submits through the keyboard action instead of the validate button.
            phone.Execute("done emailEditText");
            var signUp = ViewModel<SignUpViewModel>();
            Assert.Contains($"errorTextView TextView \"{signUp.LocalizedText("Error_AccountAlreadyExist")}\"", phone.Execute("screen"));
            phone.Execute("back");
            // Back must land on authentication, which is where the next test expects to start.
            Assert.StartsWith("activity AuthenticationView (AuthenticationViewModel)", phone.Execute("screen"));
        }

        [Fact]
        public void ForgotPasswordOfTheSampleAccountAfterAnEmptyTryShowsThatTheRequestIsSentWithoutTheOldError()
        {
            var phone = app.Phone;
            phone.Execute("tap signInButton");
            phone.Execute("tap forgotPasswordButton");
            // Submitting with no e-mail first makes the later check meaningful: the second submit
            // has to clear this error.
            phone.Execute("tap bt_forgot_password_submit");
            var forgot = ViewModel<ForgotPasswordViewModel>();
            Assert.Contains($"errorTextView TextView \"{forgot.LocalizedText("Error_EmailIsMandatory")}\"", phone.Execute("screen"));
            phone.Execute("type et_forgot_password_input_email reader@example.com");
            phone.Execute("tap bt_forgot_password_submit");
            var screen = phone.Execute("screen");
            Assert.DoesNotContain("errorTextView", screen);
            Assert.Contains($"Title TextView \"{forgot.LocalizedText("Request_send")}\"", screen);
            Assert.Contains($"Message TextView \"{forgot.LocalizedText("Request_WillReceivePassword")}\"", screen);

            // The sign-in screen closed itself when it opened this one: OK goes back to authentication.
            phone.Execute("tap Button1");
            Assert.StartsWith("activity AuthenticationView (AuthenticationViewModel)", phone.Execute("screen"));
        }
    }
}
