/*
 * Portrait sign-in activity. Credential sign-in goes through the view model's SignInCommand, and
 * Facebook login goes through the Facebook SDK. OnCreate initializes the SDK, registers a callback
 * whose success, cancel and error handlers lead to the view model, and hides the Facebook option
 * when the country configuration disallows it. Click and editor handlers are attached only between
 * OnResume and OnPause. Results of the Facebook login activity come back through OnActivityResult
 * to the callback manager.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using PelriRia.MobileApp.Android.Services;
using PelriRia.MobileApp.Android.Views.Base;
using PelriRia.MobileApp.Business.Services;
using PelriRia.Mobile.ViewModels;

namespace PelriRia.MobileApp.Android.Views
{
    [Activity(Label = "Sign In", Theme = "@style/PelriRia.Common", ScreenOrientation = ScreenOrientation.Portrait)]
    [MvxActivityPresentation]
    internal class SignInView : BaseActivity<SignInViewModel>
    {
        #region Private fields

        private Button validateButton;
        private TextView otherText;
        private LinearLayout facebookButton;
        private EditText passwordEditText;

        /// <summary>
        /// Created in OnCreate and fed by OnActivityResult; login results reach facebookCallback
        /// only through this manager.
        /// </summary>
        private ICallbackManager callbackManager;
        private FacebookLoginCallback facebookCallback;

        #endregion

        #region Overrides

        public override int LayoutId => Resource.Layout.signin;
        public override bool ShowToolbarTitle => false;
        public override bool ShowToolbarPelriRiaLogo => true;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Init Facebook Sdk and button
            FacebookSdk.SdkInitialize(ApplicationContext);
            callbackManager = CallbackManagerFactory.Create();
            facebookCallback = new FacebookLoginCallback
            {
                HandleSuccess = ViewModel.HandleFacebookLoginSuccess,
                HandleCancel = ViewModel.HandleFacebookLoginCancel,
                HandleError = FacebookLoginError
            };

            // Registered before any tap can start a login, because the result of
            // LogInWithReadPermissions is delivered to this callback.
            LoginManager.Instance.RegisterCallback(callbackManager, facebookCallback);

            //set Controls
            validateButton = FindViewById<Button>(Resource.Id.validateButton);
            facebookButton = FindViewById<LinearLayout>(Resource.Id.facebookButton);
            passwordEditText = FindViewById<EditText>(Resource.Id.passwordEditText);

            otherText = FindViewById<TextView>(Resource.Id.textOr);
            var countryConfig = Mvx.IoCProvider.GetSingleton<ICountryConfigService>().CountryConfig;
            // With no configuration the Facebook option stays visible. The button and the
            // separator text are hidden only when a configuration disallows Facebook.
            if (countryConfig != null && !countryConfig.FacebookAllowed)
            {
                facebookButton.Visibility = ViewStates.Gone;
                otherText.Visibility = ViewStates.Gone;
            }
        }

        protected void FacebookLoginError(string error)
		{
			ViewModel.HandleFacebookLoginError(error);
		}

        protected override void OnResume()
        {
            base.OnResume();
            // Handlers are attached here and detached in OnPause in matching pairs, so taps are
            // not handled while paused and no handler is added twice.
            facebookButton.Click += FacebookButton_Click;
            validateButton.Click += ValidateButton_Click;
            passwordEditText.EditorAction += PasswordEditText_EditorAction;
        }

        protected override void OnPause()
        {
            base.OnPause();
            facebookButton.Click -= FacebookButton_Click;
            validateButton.Click -= ValidateButton_Click;
            passwordEditText.EditorAction -= PasswordEditText_EditorAction;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // While busy, the item counts as handled and the base class is not called. This keeps
            // toolbar items from acting during sign-in.
            return ViewModel.IsBusy || base.OnOptionsItemSelected(item);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Passes the result on to the Facebook callback manager, which routes login results to
            // facebookCallback.
            callbackManager.OnActivityResult(requestCode, (int)resultCode, data);
        }

        #endregion

        #region Private methods

        private void FacebookButton_Click(object sender, EventArgs e)
        {
            HideSoftKeyboard();

            try
            {
                // Logging out first clears any session the SDK holds; any exception it throws is
                // swallowed so the login still starts.
                LoginManager.Instance.LogOut();
            }
            catch (Exception) { }

            // Requests only the public_profile and email read permissions.
            LoginManager.Instance.LogInWithReadPermissions(this, new List<string> { "public_profile", "email" });
        }

        private void PasswordEditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            HideSoftKeyboard();
            // The keyboard is hidden on every editor action, but sign-in starts only for Done.
            if (e.ActionId == ImeAction.Done)
            {
                ViewModel.SignInCommand.Execute(null);
            }
        }

        private void ValidateButton_Click(object sender, EventArgs e)
        {
            HideSoftKeyboard();
            ViewModel.SignInCommand.Execute(null);
        }
        #endregion
    }
}
