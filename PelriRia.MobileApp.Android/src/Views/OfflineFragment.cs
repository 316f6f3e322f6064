/*
 * Offline tab fragment placed in the main view model's content frame. It shows the presenter's
 * Offlines in a RecyclerView through the shared product list adapter. The list is copied into the
 * adapter at view creation. Only while the fragment is resumed does each change to Offlines swap
 * in a new copy on the UI thread. The five row actions become view model commands, and an
 * empty-state text with an inline icon is built when the view is created.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using PelriRia.MobileApp.Android.Adapters;
using PelriRia.MobileApp.Android.Controls;
using PelriRia.MobileApp.Android.Views.Base;
using PelriRia.MobileApp.Shared;
using PelriRia.Mobile.ViewModels;

namespace PelriRia.MobileApp.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    public class OfflineFragment : BaseTabFragment<OfflineViewModel>
    {
        #region Private

        /// <summary>
        /// Becomes true at the first OnPause and is never cleared, so every later resume redraws
        /// the list.
        /// </summary>
        private bool wasPaused = false;
        private RecyclerView offlineRecyclerView;
        private ProductListRecyclerViewAdapter offlineRecyclerAdapter;
        private Button noConnectionButton;

        #endregion

        #region Protected

        protected override int BottomBarId => Resource.Id.bottom_navigation;
        protected override int FragmentId => Resource.Layout.offline_fragment;
        protected override bool ShowHamburgerMenu => true;
        protected override bool ShowToolbarTitle => false;
        protected override bool ShowToolbarPelriRiaLogo => true;

        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            offlineRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.offlineRecyclerView);
            offlineRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            // The callback order matters: product, read, sync, offline, favorite.
            offlineRecyclerAdapter = new ProductListRecyclerViewAdapter(Activity, ViewModel.Presenter.Offlines.ToList(), OnProductTap, OnReadTap, OnSyncTap, OnOfflineTap, OnFavoriteTap);
            offlineRecyclerView.SetAdapter(offlineRecyclerAdapter);
            InitNoOfflineView(view);

            return view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Balanced by the removal in OnPause, so at most one handler is attached during a
            // resumed period.
            ViewModel.Presenter.Offlines.CollectionChanged += Favorites_CollectionChanged;
            if (offlineRecyclerAdapter != null && wasPaused)
            {
                // Skipped on the first display, where the adapter was just created with current
                // data.
                offlineRecyclerAdapter.NotifyDataSetChanged();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel.Presenter.Offlines.CollectionChanged -= Favorites_CollectionChanged;
            wasPaused = true;
        }

        #region Override

        /// <summary>
        /// Offline is the current tab here, so its item has no command and takes the extra true
        /// argument. Home and last reading use navigation commands.
        /// </summary>
        protected override System.Collections.Generic.List<BottomNavBarItem> InitializeBottomBarItems()
        {
            var bottomBarItems = new System.Collections.Generic.List<BottomNavBarItem>();

            // Home button
            bottomBarItems.Add(new BottomNavBarItem(Activity, ViewModel.LocalizedText("BottomBar_Home"), Resource.Drawable.BottomBar_Homepage_Selected, Resource.Drawable.BottomBar_Homepage, ViewModel.ShowHomeCommand));

            // LastReading button
            bottomBarItems.Add(new BottomNavBarItem(Activity, ViewModel.LocalizedText("BottomBar_LastReading"), Resource.Drawable.BottomBar_LastReading_Selected, Resource.Drawable.BottomBar_LastReading, ViewModel.ShowLastReadingCommand));

            // Offline button
            bottomBarItems.Add(new BottomNavBarItem(Activity, ViewModel.LocalizedText("BottomBar_Offline"), Resource.Drawable.BottomBar_Offline_Selected, Resource.Drawable.BottomBar_Offline, null, true));

            return bottomBarItems;
        }

        private void InitNoOfflineView(View view)
        {
            var builder = new global::Android.Text.SpannableStringBuilder();
            // The appended space is the placeholder that the image span replaces.
            builder.Append(ViewModel.LocalizedText("NoOffline_Message1") + " ");
            // The span is [Length - 1, Length), the single trailing space. For a 3-character
            // message the text is 4 long and the icon covers index 3 only.
            builder.SetSpan(new global::Android.Text.Style.ImageSpan(Activity, Resource.Drawable.NoOfflineIcon), builder.Length() - 1, builder.Length(), 0);
            builder.Append(ViewModel.LocalizedText("NoOffline_Message2"));

            view.FindViewById<TextView>(Resource.Id.noOffline_message).SetText(builder, TextView.BufferType.Spannable);
        }

        #endregion

        #region  Notify

        void Favorites_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Posted to the UI thread because the collection event may be raised elsewhere; the
            // adapter gets a new list copy, not the live collection.
            Activity.RunOnUiThread(() =>
            {
                offlineRecyclerAdapter.Items = ViewModel.Presenter.Offlines.ToList();
                offlineRecyclerAdapter.NotifyDataSetChanged();
            });
        }
        #endregion

        #region Commands

        private void OnFavoriteTap(ProductListViewModel product, bool isFavorite, Action afterTap)
        {
            // The command takes one parameter, so the product, flag and afterTap callback are
            // bundled into a Tuple.
            ViewModel.FavoriteTapCommand.Execute(new Tuple<ProductListViewModel, bool, Action>(product, isFavorite, afterTap));
        }

        private void OnOfflineTap(ProductListViewModel product, bool isOffline, Action afterTap)
        {
            ViewModel.OfflineTapCommand.Execute(new Tuple<ProductListViewModel, bool, Action>(product, isOffline, afterTap));
        }

        private void OnReadTap(ProductListViewModel product)
        {
            ViewModel.ReadTapCommand.Execute(product);
        }

        private void OnSyncTap(ProductListViewModel product)
        {
            ViewModel.SyncTapCommand.Execute(product);
        }

        private void OnProductTap(ProductListViewModel product)
        {
            ViewModel.ProductTapCommand.Execute(product);
        }

        #endregion
    }
}
