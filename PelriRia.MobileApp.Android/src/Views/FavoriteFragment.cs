/*
 * Fragment that lists the favourite products in a RecyclerView. The adapter receives a copied list
 * of Presenter.Favorites and tap callbacks that each forward to a view model command. The fragment
 * listens to the Favorites collection only between OnResume and OnPause. On a change it gives the
 * adapter a fresh copy and redraws on the UI thread. When the fragment resumes after a pause it
 * redraws the list it already holds. InitNoFavoriteView builds the empty-list message with the
 * favourites icon placed inside the text.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Android.Adapters;
using PelriRia.MobileApp.Android.Views.Base;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    public class FavoriteFragment : BaseFragment<FavoriteViewModel>
    {
        protected override int FragmentId => Resource.Layout.FavoriteFragment;
        protected override bool ShowHamburgerMenu => true;
        protected override bool ShowToolbarTitle => false;
        protected override bool ShowToolbarPelriRiaLogo => true;

        /// <summary>
        /// False until the first OnPause and never reset, so the first OnResume skips the redraw
        /// and every later one performs it.
        /// </summary>
        private bool wasPaused;
        private RecyclerView favoriteRecyclerView;
        private ProductListRecyclerViewAdapter favoriteRecyclerAdapter;

        private Button noConnectionButton;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            favoriteRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.favoriteRecyclerView);
            favoriteRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            // ToList gives the adapter its own snapshot, so later changes to Favorites reach it
            // only through Favorites_CollectionChanged.
            favoriteRecyclerAdapter = new ProductListRecyclerViewAdapter(Activity, ViewModel.Presenter.Favorites.ToList(), OnProductTap, OnReadTap, OnSyncTap, OnOfflineTap, OnFavoriteTap);
            favoriteRecyclerView.SetAdapter(favoriteRecyclerAdapter);
            InitNoFavoriteView(view);

            return view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribing here and removing the handler in OnPause keeps exactly one subscription
            // while the fragment is visible, and none while it is paused.
            ViewModel.Presenter.Favorites.CollectionChanged += Favorites_CollectionChanged;

            if (favoriteRecyclerAdapter != null && wasPaused)
            {
                favoriteRecyclerAdapter.NotifyDataSetChanged();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel.Presenter.Favorites.CollectionChanged -= Favorites_CollectionChanged;
            wasPaused = true;
        }

        private void InitNoFavoriteView(View view)
        {
            var ssb = new SpannableStringBuilder();
            ssb.Append($"{ViewModel.LocalizedText("NoFavorite_Message1")} ");
            // Puts the icon over the trailing space added above. If message 1 is "Tap", the text
            // is "Tap " of length 4 and the span covers index 3 to 4.
            ssb.SetSpan(new ImageSpan(Activity, Resource.Drawable.favorites_red), ssb.Length() - 1, ssb.Length(), 0);
            ssb.Append(ViewModel.LocalizedText("NoFavorite_Message2"));
            // Spannable buffer type keeps the image span when the text is set.
            view.FindViewById<TextView>(Resource.Id.no_favorite_textview).SetText(ssb, TextView.BufferType.Spannable);
        }

        private void Favorites_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The list is replaced and redrawn on the UI thread, because the view may only be
            // touched there.
            Activity.RunOnUiThread(() =>
            {
                favoriteRecyclerAdapter.Items = ViewModel.Presenter.Favorites.ToList();
                favoriteRecyclerAdapter.NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// The command takes one parameter, so the product, the new flag and the callback to run
        /// afterwards are packed into one tuple; OnFavoriteTap does the same.
        /// </summary>
        private void OnOfflineTap(ProductListViewModel product, bool isOffline, Action afterTap)
        {
            ViewModel.OfflineTapCommand.Execute(new Tuple<ProductListViewModel, bool, Action>(product, isOffline, afterTap));
        }

        private void OnFavoriteTap(ProductListViewModel product, bool isFavorite, Action afterTap)
        {
            ViewModel.FavoriteTapCommand.Execute(new Tuple<ProductListViewModel, bool, Action>(product, isFavorite, afterTap));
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
    }
}
