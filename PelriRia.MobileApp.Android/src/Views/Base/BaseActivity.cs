/*
 * Lays out every activity screen with a toolbar and status bar, and lets fragments switch the
 * toolbar's title and logo after creation. OnCreate inflates the subclass layout and then looks up
 * the toolbar, so the properties and logo field only take effect once it has run. The logo image
 * is chosen from a cobranding value, taken from the signed-in account first and from the country
 * configuration second. The Home arrow falls back to the back key, and activity results are passed
 * on to the in-app billing plugin.
 */
using AndroidX.AppCompat.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using PelriRia.MobileApp.AndroidBase.Helpers;
using PelriRia.MobileApp.Business.Services;
using MvvmCross;
using PelriRia.MobileApp.Business.Accounts.Services;
using Android.Content.PM;
using Android.Content;
using Android.Widget;
using Android.App;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace PelriRia.MobileApp.Android.Views.Base
{
    /// <summary>
    /// Subclasses give the layout through LayoutId and may override ToolbarId and ToolbarYsLogo
    /// when their layout uses other view ids.
    /// </summary>
    public abstract class BaseActivity<TViewModel> : MvxActivity<TViewModel> where TViewModel : class, IMvxViewModel
    {
        public abstract int LayoutId { get; }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // The content view must be set before the FindViewById calls below, or they find
            // nothing.
            SetContentView(LayoutId);

            // A layout without this toolbar id skips all toolbar setup, and toolbarYsLogo then
            // stays null.
            Toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(ToolbarId);
            if (Toolbar != null)
            {
                SetSupportActionBar(Toolbar);
                // Unless a subclass overrides ShowToolbarTitle, the backing field is still false
                // here, so the title starts hidden.
                SupportActionBar?.SetDisplayShowTitleEnabled(ShowToolbarTitle);
                SupportActionBar?.SetDisplayHomeAsUpEnabled(true);

                toolbarYsLogo = FindViewById<ImageView>(ToolbarYsLogo);
                toolbarYsLogo.Visibility = ShowToolbarPelriRiaLogo == true ? ViewStates.Visible : ViewStates.Gone;
                // Two known cobranding values each select their own logo; any other value,
                // including null, gets the default logo.
                var cobranding = getCobranding();
                if (cobranding == "Orange")
                {
                    toolbarYsLogo.SetImageResource(Resource.Drawable.logoYSOrangePortraitY27Px);
                }
                else if (cobranding == "Cultura")
                {
                    toolbarYsLogo.SetImageResource(Resource.Drawable.logoYSculturapartagePortraitY27Px);
                }
                else
                {
                    toolbarYsLogo.SetImageResource(Resource.Drawable.logoYsPortraitY27);
                }
            }
            StyleHelpers.SetStatusBarColor(this);
        }

        /// <summary>
        /// Returns the current account's cobranding when the user is authenticated and that value
        /// is not blank. Otherwise it returns the country configuration's default, or null when
        /// there is no configuration. For example, an authenticated account whose cobranding is ""
        /// falls through to the country default.
        /// </summary>
        private string getCobranding()
        {
            ICountryConfigService ICountrySingleton = Mvx.IoCProvider.GetSingleton<ICountryConfigService>();
            IAccountProvider IAccountProvideSingleton = Mvx.IoCProvider.GetSingleton<IAccountProvider>();

            string cobranding = null;
            if (IAccountProvideSingleton.IsAuthenticated && (!string.IsNullOrWhiteSpace(IAccountProvideSingleton.CurrentAccount.Cobranding)))
            {
                cobranding = IAccountProvideSingleton.CurrentAccount.Cobranding;
            }

            if (cobranding == null)
            {
                var countryConfigModel = ICountrySingleton.CountryConfig;
                if (countryConfigModel != null)
                {
                    cobranding = countryConfigModel.DefaultCobranding;
                }
            }

            return cobranding;
        }

        /// <summary>
        /// HandleBackPressed always returns true, so for the Home item the base call after || is
        /// never reached.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                return HandleBackPressed() || base.OnOptionsItemSelected(item);
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Being private, this cannot be overridden, so MainActivity also overrides
        /// OnOptionsItemSelected to use its own version.
        /// </summary>
        private bool HandleBackPressed()
        {
            OnBackPressed();
            return true;
        }

        public virtual int ToolbarId => Resource.Id.ys_toolbar;
        public virtual int ToolbarYsLogo => Resource.Id.ys_toolbar_logo_container;
        public AndroidX.AppCompat.Widget.Toolbar Toolbar { get; private set; }


        /// <summary>
        /// Public so subclasses can attach handlers; MainActivity hooks its Click.
        /// </summary>
        public ImageView toolbarYsLogo;

        bool showToolbarTitle;
        /// <summary>
        /// The setter applies the value at once when the action bar exists; before OnCreate the
        /// value is only stored and is used at the toolbar setup.
        /// </summary>
        public virtual bool ShowToolbarTitle
        {
            get => showToolbarTitle;
            set
            {
                showToolbarTitle = value;
                SupportActionBar?.SetDisplayShowTitleEnabled(showToolbarTitle);
            }
        }

        bool showToolbarPelriRiaLogo = true;
        /// <summary>
        /// Defaults to true, so the logo shows unless a subclass or fragment turns it off.
        /// </summary>
        public virtual bool ShowToolbarPelriRiaLogo
        {
            get => showToolbarPelriRiaLogo;
            set
            {
                showToolbarPelriRiaLogo = value;
                // The logo view is only looked up in OnCreate, so a value set earlier is only
                // stored and is applied there.
                if (toolbarYsLogo != null)
                {
                    toolbarYsLogo.Visibility = showToolbarPelriRiaLogo == true ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Does nothing when no view has focus. Otherwise it hides the keyboard for the focused
        /// view's window, then clears that focus so the keyboard does not come back on that view.
        /// </summary>
        public void HideSoftKeyboard()
        {
            if (CurrentFocus == null)
                return;

            var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, 0);
            CurrentFocus.ClearFocus();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Passes every result to the in-app billing plugin so purchase flows started from this
            // activity can finish.
            Plugin.InAppBilling.InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }
    }
}
