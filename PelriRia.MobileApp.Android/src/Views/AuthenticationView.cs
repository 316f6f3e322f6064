/*
 * Activity that shows the authentication screen in portrait, using the layout from LayoutId. It
 * picks the background image for its logo view from the country configuration, which it resolves
 * through the MvvmCross IoC container. Pressing back closes the task instead of returning to an
 * earlier screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using PelriRia.MobileApp.AndroidBase.Controls;
using PelriRia.MobileApp.Android.Views.Base;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.Android.Views
{
    [Activity(Label = "PelriRia", Theme = "@style/PelriRia.Common", ScreenOrientation = ScreenOrientation.Portrait)]
    [MvxActivityPresentation]
    internal class AuthenticationView : BaseActivity<AuthenticationViewModel>
    {
        #region Protected Fields

        public override int LayoutId { get { return Resource.Layout.authentication; } }

        #endregion

        #region Overrides

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var countryConfig = Mvx.IoCProvider.GetSingleton<ICountryConfigService>().CountryConfig;
            var logo = FindViewById<CropImageView>(Resource.Id.BelsalioPresentsLogo);
            // A null configuration, or any other cobranding value, falls through to the default
            // background.
            if (countryConfig != null && countryConfig.DefaultCobranding == "Orange")
            {
                logo.SetImageResource(Resource.Drawable.Orange_AuthenticationScreen_Background);
            }
            else
            {
                logo.SetImageResource(Resource.Drawable.AuthenticationScreen_Background);
            }
        }

        public override void OnBackPressed()
        {
            // Finishes this activity and every activity below it in the task that shares its
            // affinity.
            FinishAffinity();
        }

        #endregion
    }
}
