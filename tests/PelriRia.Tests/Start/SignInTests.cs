/*
 * Covers the two ways into the main screen: e-mail and password, with a wrong password first, and
 * a Facebook token given to the phone. The e-mail test signs out through the menu itself and
 * checks that the logout call raises no error report. The Facebook test first changes the country
 * in the API's catalog copy and has the app synchronize it, since the sample country hides
 * Facebook, and puts it back at the end so the other tests see the sample country again.
 */
using Android.App;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Services;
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
            // The error text is read through the view model's localization, so the check follows
            // the app's language rather than a fixed string.
            var signIn = (SignInViewModel)((MvxActivity)AndroidHost.TopActivity).ViewModel;
            Assert.Contains($"errorTextView TextView \"{signIn.LocalizedText("Error_InvalidEmailPassword")}\"", phone.Execute("screen"));

            phone.Execute("type passwordEditText reader-pass-1");
            // This time the form is sent with the done command on the password field rather than
            // the validate button.
            phone.Execute("done passwordEditText");
            Assert.StartsWith("activity MainActivity (MainViewModel)", phone.Execute("screen"));

            phone.Execute("tap home");
            // The back end's logout is called at the API stand-in: no error report.
            Assert.DoesNotContain("error report", phone.Execute("tap fragment_ys_menu_logout") + phone.Execute("wait 1"));
            Assert.StartsWith("activity AuthenticationView (AuthenticationViewModel)", phone.Execute("screen"));
        }

        [Fact]
        public void FacebookSignInWithATokenReachesTheMainScreenAndTheSameTokenAgainSignsInToTheSameAccount()
        {
            var phone = app.Phone;
            // The sample country hides Facebook: the API's catalog copy allows it, and the app takes the country again.
            var country = app.Api.Services.GetRequiredService<PelriRiaApi.Store>().Catalog.Country;
            var countryConfig = Mvx.IoCProvider.GetSingleton<ICountryConfigService>();
            country["FacebookAllowed"] = true;
            // Synchronize makes the app take the country again, so the sign-in screen reflects the
            // changed flag.
            countryConfig.Synchronize();
            phone.Execute("facebook EAAB-test-user-1");
            // Signs in with the token, reads the signed-in account's id and signs out, leaving the
            // authentication screen for the next call.
            int SignInWithFacebook()
            {
                phone.Execute("tap signInButton");
                phone.Execute("tap facebookButton");
                app.Screen("activity MainActivity (MainViewModel)");
                var id = Mvx.IoCProvider.Resolve<IAccountProvider>().CurrentAccount.Id;
                app.SignOut();
                return id;
            }
            // The two calls run left to right; equal ids show that the same token finds the
            // account made by the first sign-in.
            Assert.Equal(SignInWithFacebook(), SignInWithFacebook());

            // The token is cleared and the flag reset, leaving the phone and the API's catalog
            // copy as the other tests expect.
            phone.Execute("facebook");
            country["FacebookAllowed"] = false;
            countryConfig.Synchronize();
        }
    }
}
