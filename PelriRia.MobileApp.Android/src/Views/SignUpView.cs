/*
 * Portrait sign-up activity. The email form submits through the view model's SignUpCommand, with
 * Facebook login offered as an alternative. OnCreate sets up the Facebook SDK and its callback,
 * which leads success, cancel and error to the view model, and hides the Facebook controls when
 * the country configuration forbids them. Input handlers live only between OnResume and OnPause.
 * OnActivityResult hands login results back to the SDK's callback manager.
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
	[Activity(Label = "Sign Up", Theme = "@style/PelriRia.Common", ScreenOrientation = ScreenOrientation.Portrait)]
    [MvxActivityPresentation]
	internal class SignUpView : BaseActivity<SignUpViewModel>
	{
		#region Private fields

		private Button validateButton;
		private LinearLayout facebookButton;
		private EditText emailEditText;

		private TextView otherText;

		/// <summary>
		/// Must exist before OnActivityResult runs, since that method passes every result to it.
		/// </summary>
		private ICallbackManager callbackManager;
		private FacebookLoginCallback facebookCallback;

		#endregion

		#region Overrides

		public override int LayoutId => Resource.Layout.signup;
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

			// The login result of LogInWithReadPermissions reaches the view model only through
			// this registration.
			LoginManager.Instance.RegisterCallback(callbackManager, facebookCallback);

			//set Controls
			emailEditText = FindViewById<EditText>(Resource.Id.emailEditText);
			validateButton = FindViewById<Button>(Resource.Id.validateButton);
			facebookButton = FindViewById<LinearLayout>(Resource.Id.facebookButton);

			otherText = FindViewById<TextView>(Resource.Id.textOr);

			var countryConfig = Mvx.IoCProvider.GetSingleton<ICountryConfigService>().CountryConfig;
            // A null configuration leaves Facebook visible; only an explicit FacebookAllowed of
            // false hides the button and the separator text.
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
			// Paired with the removals in OnPause, so each handler is attached once per resumed
			// period.
			facebookButton.Click += FacebookButton_Click;
			validateButton.Click += ValidateButton_Click;
			emailEditText.EditorAction += EmailEditText_EditorAction;
		}

		protected override void OnPause()
		{
			base.OnPause();
			facebookButton.Click -= FacebookButton_Click;
			validateButton.Click -= ValidateButton_Click;
			emailEditText.EditorAction -= EmailEditText_EditorAction;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Reports the item as handled while busy, skipping the base handling of toolbar items.
			return ViewModel.IsBusy || base.OnOptionsItemSelected(item);
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// Lets the Facebook SDK deliver the login result to facebookCallback.
			callbackManager.OnActivityResult(requestCode, (int)resultCode, data);
		}

		#endregion

		#region Private methods

		private void FacebookButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Clears any SDK session before a new login; a failure here is ignored so the
				// login request still goes out.
				LoginManager.Instance.LogOut();
			}
			catch (Exception) { }

			LoginManager.Instance.LogInWithReadPermissions(this, new List<string> { "public_profile", "email" });
			HideSoftKeyboard();
		}

		private void EmailEditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			HideSoftKeyboard();
			// Any editor action hides the keyboard, but only Done submits the form.
			if (e.ActionId == ImeAction.Done)
			{
				ViewModel.SignUpCommand.Execute();
			}
		}

		private void ValidateButton_Click(object sender, EventArgs e)
		{
			HideSoftKeyboard();
			ViewModel.SignUpCommand.Execute();
		}

		#endregion
	}
}
