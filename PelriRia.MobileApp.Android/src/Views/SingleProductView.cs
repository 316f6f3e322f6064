/*
 * Shows one product by embedding a Xamarin.Forms ProductPage as an AndroidX fragment in a native
 * activity. OnCreate builds the page, bound to the view model, and then calls InitView, which
 * ProductLoadedEvent also triggers. InitView either navigates back with an error message or places
 * the Forms fragment in its container. Property changes on the view model update the page's price
 * label and rebind it.
 */
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using System;
using System.ComponentModel;
using PelriRia.Mobile.ViewModels;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reporting;
using PCLStorage;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using RalvaLio.Pages;
using MvvmCross;
using AndroidX.Fragment.App;
using Plugin.CurrentActivity;
using Xamarin.Essentials;
using AndroidX.AppCompat.Widget;

namespace PelriRia.MobileApp.Android.Views
{
    /// <summary>
    /// The listed configuration changes are handled without recreating the activity, so rotation
    /// keeps the current Forms page and its state.
    /// </summary>
    [MvxActivityPresentation]
    [global::Android.App.Activity(Label = "Product", Theme = "@style/PelriRia.Common", ConfigurationChanges = (ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenLayout | ConfigChanges.Keyboard | ConfigChanges.UiMode))]
    public class SingleProductView : MvxActivity<SingleProductViewModel>
    {
        DownloadProgress downloadProgressDelegate;
        DownloadCompleted downloadCompletedDelegate;
        private global::RalvaLio.Pages.ProductPage _productPage;
        private Fragment _nativeFormsFragment;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The Forms page must exist before the fragment transaction, since
            // InitNativeFormsProductFragment only acts when the fragment is non-null.
            BuildNativeFormsPage(ViewModel);
            InitNativeFormsProductFragment();

            CrossCurrentActivity.Current.Init(this, bundle);
            SetContentView(Resource.Layout.view_singleproduct);

            // InitView runs now and again whenever the view model reports the product loaded.
            ViewModel.ProductLoadedEvent += InitView;
            InitView();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
        {
            // Lets Xamarin.Essentials complete permission requests it started from this activity.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public async void InitView()
        {
            try
            {
                // When initialisation failed or access was denied, the screen leaves first and
                // only then shows the error message.
                if (ViewModel.InitializationErrorOccured || ViewModel.AccessToProductDenied)
                {
                    await ViewModel.NavigateBack();
                    ViewModel.ShowErrorMessageAfterInitialization();

                    return;
                }
                if (ViewModel != null && ViewModel.Product != null)
                {
                    // Re-places the fragment on the UI thread, because the product-loaded event
                    // may fire from another thread.
                    RunOnUiThread(
                        async () =>
                        {
                            InitNativeFormsProductFragment();
                        });
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user as a short localised toast and reported.
                string message = ViewModel.LocalizedText("ErrorWhileLoadingProduct");

                Toast.MakeText(this, message, ToastLength.Short).Show();
                ErrorReportingUtility.Report(ex);
            }
        }

        /// <summary>
        /// Binds a new ProductPage to the given view model and turns it into a support fragment,
        /// using the current top activity from MvvmCross as its context.
        /// </summary>
        private void BuildNativeFormsPage(SingleProductViewModel bindingContext)
        {
            var currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            _productPage = new global::RalvaLio.Pages.ProductPage();
            _productPage.BindingContext = bindingContext;
            _nativeFormsFragment = _productPage.CreateSupportFragment(currentActivity.Activity);
        }
        
        private void InitNativeFormsProductFragment()
        {
            if(_nativeFormsFragment != null)
            {
                // CommitAllowingStateLoss lets the replace go through even after the activity has
                // saved its state, where Commit would throw.
                SupportFragmentManager
                .BeginTransaction()
                .Replace(Resource.Id.product_native_forms, _nativeFormsFragment)
                .CommitAllowingStateLoss();
            }
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Runs on every property change. When the product has a rental price and the user is in
        /// France, the localized Price_Info format fills its first placeholder with that price; a
        /// format "{0} / month" and price 4.99 give "4.99 / month".
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ViewModel.Product != null)
            {
                if (ViewModel.Product.RentalPrice != null)
                {
                    bool isUserInFrance = await ViewHelpers.IsUserInFrance(this);
                    if (isUserInFrance == true)
                    {
                        _productPage.SetPriceLabel(string.Format(ViewModel.LocalizedText("Price_Info"), ViewModel.Product.RentalPrice));
                    }
                }
            }
            // Rebinding the same view model makes the Forms page pick up the latest values.
            _productPage.BindingContext = ViewModel;
        }

        protected override void OnDestroy()
        {
            // Detaching the event keeps the view model from calling InitView on a destroyed
            // activity.
            ViewModel.ProductLoadedEvent -= InitView;
            base.OnDestroy();
        }
    }
}
