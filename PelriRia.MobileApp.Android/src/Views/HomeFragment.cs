/*
 * Home tab fragment placed in the main view model's content frame. It lists the home presenter's
 * items in a RecyclerView and shows a loading panel until the presenter reports it is initialized.
 * Account subscription events show or hide a subscription banner. Presenter property changes are
 * watched from view creation until OnDestroy. Collection changes are watched only between OnResume
 * and OnPause, and each one replaces the adapter's list with a fresh snapshot on the UI thread.
 * Product, editorial and subscribe taps go to view model commands or the in-app purchase service.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using PelriRia.MobileApp.Android.Adapters;
using PelriRia.MobileApp.Android.Controls;
using PelriRia.MobileApp.Android.Views.Base;
using PelriRia.MobileApp.Shared;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Business;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Cms;


namespace PelriRia.MobileApp.Android.Views
{
    /// <summary>
    /// The third argument adds the fragment transaction to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    public class HomeFragment : BaseTabFragment<HomeViewModel>
    {
        #region Private

        private RelativeLayout subscriptionBanner = null;
        private RecyclerView homeRecyclerView = null;
        private HomeRecyclerViewAdapter homeRecyclerAdapter = null;
        private Button noConnectionButton = null;
        private Button subscribeButton = null;
        private RelativeLayout _loadingViewContainer;

        private IAccountProvider accountProvider = null;
        private IInAppPurchaseService inAppPurchaseService;
        private ICountryConfigService countryConfigService;

        #endregion

        #region Protected

        protected override int BottomBarId => Resource.Id.bottom_navigation;
        protected override int FragmentId => Resource.Layout.home_fragment;
        protected override bool ShowHamburgerMenu => true;
        protected override bool ShowToolbarTitle => false;
        protected override bool ShowToolbarPelriRiaLogo => true;

        #endregion

        /// <summary>
        /// Services are resolved once, at construction, so the container must already have them
        /// registered when this fragment is created.
        /// </summary>
        public HomeFragment() : base()
        {
            this.accountProvider = Mvx.IoCProvider.Resolve<IAccountProvider>();
            this.inAppPurchaseService = Mvx.IoCProvider.Resolve<IInAppPurchaseService>();
            this.countryConfigService = Mvx.IoCProvider.Resolve<ICountryConfigService>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            subscriptionBanner = view.FindViewById<RelativeLayout>(Resource.Id.subscriptionBanner);
            subscribeButton = view.FindViewById<Button>(Resource.Id.subscribeButton);
            subscribeButton.Click += (sender, e) => OnSubscribeButtonTap();
            // Removing before adding keeps one handler per account event even when OnCreateView
            // runs again. The handlers then act on whichever subscriptionBanner the latest view
            // assigned.
            accountProvider.CurrentAccount.OnSubscriptionEnabled -= SubscriptionStatus_Enable;
            accountProvider.CurrentAccount.OnSubscriptionEnabled += SubscriptionStatus_Enable;
            accountProvider.CurrentAccount.OnSubscriptionDisabled -= SubscriptionStatus_Disable;
            accountProvider.CurrentAccount.OnSubscriptionDisabled += SubscriptionStatus_Disable;

            _loadingViewContainer = view.FindViewById<RelativeLayout>(Resource.Id.loadingViewContainer);
            homeRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.homeRecyclerView);
            homeRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            // The adapter starts from a copy of HomeItems. Later changes reach it only through
            // HomeItems_CollectionChanged, which swaps in a new copy.
            homeRecyclerAdapter = new HomeRecyclerViewAdapter(Activity, ViewModel.HomePresenter.HomeItems.ToList(), OnProductTap, OnEditorialTap);
            homeRecyclerView.SetAdapter(homeRecyclerAdapter);

            // Removed first: a retained fragment makes its view again after a back navigation.
            ViewModel.HomePresenter.PropertyChanged -= HomePresenter_PropertyChanged;
            ViewModel.HomePresenter.PropertyChanged += HomePresenter_PropertyChanged;
            // Applied at once because the presenter may already be initialized, and then no
            // further IsInitialized change would arrive to trigger it.
            UpdateHomeItemsVisibility();

            return view;
        }

        private void HomePresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // HasDownloadError also triggers a refresh, but the visibility itself depends on
            // IsInitialized alone.
            if (e.PropertyName == "IsInitialized" || e.PropertyName == "HasDownloadError")
            {
                UpdateHomeItemsVisibility();
            }
        }

        private void UpdateHomeItemsVisibility()
        {
            if (ViewModel.HomePresenter.IsInitialized)
            {
                _loadingViewContainer.Visibility = ViewStates.Gone;
                homeRecyclerView.Visibility = ViewStates.Visible;
            }
            else
            {
                _loadingViewContainer.Visibility = ViewStates.Visible;
                homeRecyclerView.Visibility = ViewStates.Gone;
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // Removing first guarantees at most one subscription. OnPause removes it again, so the
            // list is refreshed only while the fragment is resumed.
            ViewModel.HomePresenter.HomeItems.CollectionChanged -= HomeItems_CollectionChanged;
            ViewModel.HomePresenter.HomeItems.CollectionChanged += HomeItems_CollectionChanged;
        }

        public override void OnDestroy()
        {
            // Balances the subscription made in OnCreateView, so the presenter stops calling into
            // this fragment once it is destroyed.
            ViewModel.HomePresenter.PropertyChanged -= HomePresenter_PropertyChanged;
            base.OnDestroy();
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel.HomePresenter.HomeItems.CollectionChanged -= HomeItems_CollectionChanged;
        }

        #region Overrides

        /// <summary>
        /// Three tabs in fixed order: home, last reading, offline. Home is the current screen here,
        /// so it gets no command and the extra true argument, while the other two navigate through
        /// view model commands.
        /// </summary>
        protected override System.Collections.Generic.List<BottomNavBarItem> InitializeBottomBarItems()
        {
            var bottomBarItems = new System.Collections.Generic.List<BottomNavBarItem>();

            // Home button
            bottomBarItems.Add(new BottomNavBarItem(Activity, ViewModel.LocalizedText("BottomBar_Home"), Resource.Drawable.BottomBar_Homepage_Selected, Resource.Drawable.BottomBar_Homepage, null, true));

            // LastReading button
            bottomBarItems.Add(new BottomNavBarItem(Activity, ViewModel.LocalizedText("BottomBar_LastReading"), Resource.Drawable.BottomBar_LastReading_Selected, Resource.Drawable.BottomBar_LastReading, ViewModel.ShowLastReadingCommand));

            // Offline button
            bottomBarItems.Add(new BottomNavBarItem(Activity, ViewModel.LocalizedText("BottomBar_Offline"), Resource.Drawable.BottomBar_Offline_Selected, Resource.Drawable.BottomBar_Offline, ViewModel.ShowOfflineCommand));

            return bottomBarItems;
        }
        #endregion

        #region Private

        private void SubscriptionStatus_Enable(object sender, EventArgs e)
        {
            // An enabled subscription hides the banner only when there is no country configuration
            // or the configuration allows in-app purchases. Otherwise the banner keeps its current
            // visibility.
            if (countryConfigService.CountryConfig == null || countryConfigService.CountryConfig.InAppPurchaseAllowed)
            {
                subscriptionBanner.Visibility = ViewStates.Gone;
            }
        }

        private void SubscriptionStatus_Disable(object sender, EventArgs e)
        {
            subscriptionBanner.Visibility = ViewStates.Visible;
        }

        private void OnSubscribeButtonTap()
        {
            inAppPurchaseService.Subscribe();
        }

        #endregion

        #region  Notify

        void HomeItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The collection event may be raised off the UI thread, so the adapter update is
            // posted to it. ToList gives the adapter its own copy rather than the live collection.
            Activity.RunOnUiThread(() =>
            {
                homeRecyclerAdapter.Items = ViewModel.HomePresenter.HomeItems.ToList();
                homeRecyclerAdapter.NotifyDataSetChanged();
            });
        }
        #endregion

        #region Commands

        private void OnProductTap(ShelfPushContentModel model, int productId)
        {
            // Both values travel as one Tuple because the command takes a single parameter.
            ViewModel.NavigateToProductDetailCommand.Execute(new Tuple<ShelfPushContentModel, int>(model, productId));
        }

        private void OnEditorialTap(string url)
        {
            ViewModel.NavigateToEditorialDetailCommand.Execute(url);
        }

        #endregion
    }
}
