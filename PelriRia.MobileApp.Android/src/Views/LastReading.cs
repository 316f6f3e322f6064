/*
 * Last-reading tab fragment placed in the main view model's content frame. It lists the
 * presenter's LastReadings in a RecyclerView through a product list adapter. The adapter starts
 * from a snapshot taken at view creation. Between OnResume and OnPause, each change to
 * LastReadings replaces that snapshot on the UI thread. Product, read, sync, offline and favorite
 * taps go to the matching view model commands. An empty-state message is built with an inline
 * icon.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using PelriRia.MobileApp.Android.Adapters;
using PelriRia.MobileApp.Android.Controls;
using PelriRia.MobileApp.Android.Views.Base;
using PelriRia.MobileApp.Shared;
using PelriRia.Mobile.ViewModels;
using AndroidX.RecyclerView.Widget;

namespace PelriRia.MobileApp.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    public class LastReading : BaseTabFragment<LastReadingViewModel>
    {
        #region Private

        /// <summary>
        /// Set by OnPause, so every OnResume after the first pause redraws the list.
        /// </summary>
        bool wasPaused = false;
        private RecyclerView lastReadingRecyclerView;
        private ProductListRecyclerViewAdapter lastReadingRecyclerAdapter;
        private Button noConnectionButton;

        #endregion

        #region Protected

        protected override int BottomBarId => Resource.Id.bottom_navigation;
        protected override int FragmentId => Resource.Layout.lastReading_fragment;
        protected override bool ShowHamburgerMenu => true;
        protected override bool ShowToolbarTitle => false;
        protected override bool ShowToolbarPelriRiaLogo => true;

        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            lastReadingRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.lastReadingRecyclerView);
            lastReadingRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            // The five callbacks are passed in this order: product, read, sync, offline, favorite.
            lastReadingRecyclerAdapter = new ProductListRecyclerViewAdapter(Activity, ViewModel.Presenter.LastReadings.ToList(), OnProductTap, OnReadTap, OnSyncTap, OnOfflineTap, OnFavoriteTap);
            lastReadingRecyclerView.SetAdapter(lastReadingRecyclerAdapter);
            InitNoReadingView(view);

            return view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Subscribed here and removed in OnPause; the two must stay paired or one change would
            // run the handler more than once.
            ViewModel.Presenter.LastReadings.CollectionChanged += LastReadings_CollectionChanged;
            if (lastReadingRecyclerAdapter != null && wasPaused)
            {
                // Redraws rows from the adapter's current Items after a pause. On the first resume
                // the adapter was just filled in OnCreateView.
                lastReadingRecyclerAdapter.NotifyDataSetChanged();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel.Presenter.LastReadings.CollectionChanged -= LastReadings_CollectionChanged;
            wasPaused = true;
        }

        #region Override

        /// <summary>
        /// Last reading is the current tab here, so it gets no command and the extra true argument.
        /// Home and offline navigate through view model commands.
        /// </summary>
        protected override System.Collections.Generic.List<BottomNavBarItem> InitializeBottomBarItems()
        {
            var bottomBarItems = new System.Collections.Generic.List<BottomNavBarItem>();

            // Home button
            bottomBarItems.Add(new BottomNavBarItem(Activity, ViewModel.LocalizedText("BottomBar_Home"), Resource.Drawable.BottomBar_Homepage_Selected, Resource.Drawable.BottomBar_Homepage, ViewModel.ShowHomeCommand));

            // LastReading button
            bottomBarItems.Add(new BottomNavBarItem(Activity, ViewModel.LocalizedText("BottomBar_LastReading"), Resource.Drawable.BottomBar_LastReading_Selected, Resource.Drawable.BottomBar_LastReading, null, true));

            // Offline button
            bottomBarItems.Add(new BottomNavBarItem(Activity, ViewModel.LocalizedText("BottomBar_Offline"), Resource.Drawable.BottomBar_Offline_Selected, Resource.Drawable.BottomBar_Offline, ViewModel.ShowOfflineCommand));

            return bottomBarItems;
        }

        private void InitNoReadingView(View view)
        {
            var builder = new global::Android.Text.SpannableStringBuilder();
            // The trailing space gives the span below one character to replace with the icon.
            builder.Append(ViewModel.LocalizedText("NoReading_Message1") + " ");
            // The span covers only the last character. For a 5-character first message the text is
            // 6 long and the span runs from 5 to 6, so the icon sits between the two messages.
            builder.SetSpan(new global::Android.Text.Style.ImageSpan(Activity, Resource.Drawable.NoReadingIcon), builder.Length() - 1, builder.Length(), 0);
            builder.Append(ViewModel.LocalizedText("NoReading_Message2"));

            // The Spannable buffer type keeps the image span attached when the text is set.
            view.FindViewById<TextView>(Resource.Id.noReading_message).SetText(builder, TextView.BufferType.Spannable);
        }

        #endregion

        #region  Notify

        void LastReadings_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The event may arrive off the UI thread, so the snapshot swap and redraw are posted
            // to it.
            Activity.RunOnUiThread(() =>
            {
                lastReadingRecyclerAdapter.Items = ViewModel.Presenter.LastReadings.ToList();
                lastReadingRecyclerAdapter.NotifyDataSetChanged();
            });
        }
        #endregion

        #region Commands

        private void OnFavoriteTap(ProductListViewModel product, bool isFavorite, Action afterTap)
        {
            // The command takes one parameter, so product, flag and afterTap are packed into a
            // Tuple, with afterTap passed on unchanged.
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
