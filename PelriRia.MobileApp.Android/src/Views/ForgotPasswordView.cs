/*
 * Activity for requesting a password reset. OnCreate looks up the submit button and the email
 * field. OnResume attaches their handlers and OnPause removes them, so handlers never run or pile
 * up while the screen is paused. A button click and the keyboard's Done action both hide the
 * keyboard and run ForgotPasswordCommand.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Android.Views.Base;

namespace PelriRia.MobileApp.Android.Views
{
	[Activity(Label = "Forgot Password", Theme = "@style/PelriRia.Common", ScreenOrientation = ScreenOrientation.Portrait)]
    [MvxActivityPresentation]
    class ForgotPasswordView : BaseActivity<ForgotPasswordViewModel>
    {
        public override int LayoutId => Resource.Layout.ForgotPasswordView;
        public override bool ShowToolbarTitle => false;
        public override bool ShowToolbarPelriRiaLogo => true;

        Button validateButton;
        EditText emailEditText;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            validateButton = FindViewById<Button>(Resource.Id.bt_forgot_password_submit);
            emailEditText = FindViewById<EditText>(Resource.Id.et_forgot_password_input_email);
        }
        protected override void OnResume()
        {
            base.OnResume();
            // Each attach here is paired with a detach in OnPause, so repeated resumes do not add
            // duplicate handlers.
            validateButton.Click += ValidateButton_Click;
            emailEditText.EditorAction += EmailEditText_EditorAction;
        }
        protected override void OnPause()
        {
            base.OnPause();
            validateButton.Click -= ValidateButton_Click;
            emailEditText.EditorAction -= EmailEditText_EditorAction;
        }
        private void EmailEditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // The keyboard is hidden for any editor action, but the command runs only for Done.
            HideSoftKeyboard();
            if (e.ActionId == ImeAction.Done)
            {
                ViewModel.ForgotPasswordCommand.Execute();
            }
        }
        private void ValidateButton_Click(object sender, EventArgs e)
        {
            HideSoftKeyboard();
            ViewModel.ForgotPasswordCommand.Execute();
        }
    }
}
