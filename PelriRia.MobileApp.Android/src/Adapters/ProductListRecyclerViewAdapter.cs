/*
 * Fills product list rows with a title, author, cover, reading progress, favorite and offline
 * toggles, a read or sync button, and a download progress overlay. The favorite presenter, the
 * offline presenter and the file service are resolved once from the IoC container and queried live
 * on each bind and tap. Download event handlers are registered with IProductFileService for each
 * bound row. They are tracked both in two adapter-level lists and on the holder, so a recycled row
 * can remove them again. OnBindViewHolder follows a set order: remove the holder's previous
 * handlers, stamp the new product id on the progress view, remove any handlers still held for this
 * product, register new ones, then refresh the read button.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross;
using PelriRia.MobileApp.AndroidBase.Helpers;
using PelriRia.MobileApp.AndroidBase.ProductImages;
using PelriRia.MobileApp.AndroidBase.Shared;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.AndroidCore;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.MobileApp.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PelriRia.MobileApp.Android.Adapters
{
    public class ProductListRecyclerViewAdapter : RecyclerView.Adapter
    {
        private readonly Activity context;
        readonly Action<ProductListViewModel> onProductTap;
        readonly Action<ProductListViewModel> onReadTap;
        readonly Action<ProductListViewModel> onSyncTap;
        readonly Action<ProductListViewModel, bool, Action> onFavoriteTap;
        readonly Action<ProductListViewModel, bool, Action> onOfflineTap;
        readonly IFavoriteListPresenter favoriteListPresenter;
        readonly IOfflineListPresenter offlineListPresenter;
        readonly IProductFileService productFileService;
        /// <summary>
        /// Each entry pairs a product id with a handler registered on the file service, so the
        /// handler can be removed again when a row is rebound. Entries are only removed by
        /// UnbindDownloadProgress, which runs for the product being bound and for the handlers the
        /// row held before.
        /// </summary>
        public List<Tuple<int, DownloadProgress>> downloadProgressDelegates = new List<Tuple<int, DownloadProgress>>();
        /// <summary>
        /// This list holds completion handlers and follows the same pairing and removal rules as
        /// downloadProgressDelegates.
        /// </summary>
        public List<Tuple<int, DownloadCompleted>> downloadCompletedDelegates = new List<Tuple<int, DownloadCompleted>>();

        public ProductListRecyclerViewAdapter(Activity context, List<ProductListViewModel> items, Action<ProductListViewModel> onProductTap, Action<ProductListViewModel> onReadTap, Action<ProductListViewModel> onSyncTap, Action<ProductListViewModel, bool, Action> onOfflineTap, Action<ProductListViewModel, bool, Action> onFavoriteTap)
        {
            this.context = context;
            Items = items;
            this.onProductTap = onProductTap;
            this.onReadTap = onReadTap;
            this.onSyncTap = onSyncTap;
            this.onFavoriteTap = onFavoriteTap;
            this.onOfflineTap = onOfflineTap;
            favoriteListPresenter = Mvx.IoCProvider.Resolve<IFavoriteListPresenter>();
            offlineListPresenter = Mvx.IoCProvider.Resolve<IOfflineListPresenter>();
            productFileService = Mvx.IoCProvider.Resolve<IProductFileService>();
        }

        public List<ProductListViewModel> Items { get; set; }

        public override int ItemCount
        {
            get
            {
                return Items.Count;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing the parent with attachToRoot set to false gives the row layout parameters
            // that match the parent without adding the row to it.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.product_list_row, parent, false);
            var holder = new ProductListRecyclerViewHolder(itemView);
            // Sizing happens once per holder at creation, because the cover size depends only on
            // the context and not on the bound product.
            var productImageSize = StyleHelpers.GetProductImageSize(parent.Context);

            var width = (int)productImageSize.Width;
            var height = (int)productImageSize.Height;

            holder.DelayLoadedImage.LayoutParameters.Width = width;
            holder.DelayLoadedImage.LayoutParameters.Height = height;
            holder.ProductDownloadProgressView.LayoutParameters.Width = width;
            holder.ProductDownloadProgressView.LayoutParameters.Height = height;
            holder.DelayLoadedImage.SetImageEffect(new CoverEffect(context));
            holder.ProductDownloadProgressView.ProgressColor = context.Resources.GetString(Resource.Color.products_download_progress_color);
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = viewHolder as ProductListRecyclerViewHolder;
            var model = Items[position];
            var isLast = position == Items.Count - 1;
            var product = model.Product;
            var isAudioBook = product.Extensions.Contains("mp3");
            holder.TitleTextView.Text = model.Product.Title;
            holder.TitleTextView.SetMaxLines(3);

            holder.TitleTextView.SetOnClickListener(new ActionClickListener(() =>
            {
                onProductTap(model);
            }));

            holder.AuthorTextView.Text = model.Product.Author;
            // Progress is treated as a fraction scaled to the ProgressBar's default maximum of
            // 100. For example, 0.42 becomes 42, and 0.999 is truncated to 99.
            holder.ReadProgress.Progress = (int)(model.Progress * 100);

            ViewHelpers.SetBookTypeIconSource(holder.ProductTypeIconImageView, product);
            holder.DelayLoadedImage.SetUrl(new System.Uri(model.Product.ImageUrl));

            holder.DelayLoadedImage.SetOnClickListener(new ActionClickListener(() =>
            {
                onProductTap(model);
            }));

            // Removes the handlers this holder registered for the product it showed before, so
            // events for that product stop updating this recycled view.
            UnbindDownloadProgress(holder);
            // The ProductId is stamped before the new handlers are bound, because the progress
            // handler compares each event's ProductId against it and drops events for other
            // products.
            holder.ProductDownloadProgressView.ProductId = model.Product.Id;
            holder.ProductDownloadProgressView.Visibility = productFileService.IsDownloading(model.Product.Id) ? ViewStates.Visible : ViewStates.Invisible;

            holder.ProductDownloadProgressView.Visibility = ViewStates.Invisible;

            holder.ProductDownloadProgressView.SetOnClickListener(new ActionClickListener(() =>
            {
                onProductTap(model);
            }));

            // Removes every handler this adapter still holds for this product, including ones
            // registered through another holder. After the bind below, each product therefore has
            // at most one progress handler and one completion handler from this adapter.
            UnbindDownloadProgress(model);
            BindDownloadProgress(holder, model);
            UpdateReadButton(holder, model);

            // Favorite state is found by matching product ids in the presenter's current list, not
            // by the identity of the model.
            var isFavorite = favoriteListPresenter.Favorites.Any(f => f.Product.Id == model.Product.Id);
            holder.FavoriteButton.SetImageResource(isFavorite ? Resource.Drawable.icone_favoris_pleine : Resource.Drawable.icone_favoris_vide);
            holder.FavoriteButton.SetOnClickListener(new ActionClickListener(() =>
            {
                // The target state is recomputed from the presenter when the tap happens, not
                // taken from the isFavorite value read at bind time. This lets repeated taps
                // alternate without a rebind. The icon only changes when the callback invokes the
                // completion action it is given.
                var isFavoriteToggle = !favoriteListPresenter.Favorites.Any(f => f.Product.Id == model.Product.Id);
                onFavoriteTap(model, isFavoriteToggle, () =>
                {
                    holder.FavoriteButton.SetImageResource(isFavoriteToggle ? Resource.Drawable.icone_favoris_pleine : Resource.Drawable.icone_favoris_vide);
                });
            }));

            var isOffline = offlineListPresenter.Offlines.Any(f => f.Product.Id == model.Product.Id);
            holder.OfflineButton.SetImageResource(isOffline ? Resource.Drawable.icone_favoris_hors_ligne_pleine : Resource.Drawable.icone_favoris_hors_ligne_vide);
            holder.OfflineButton.SetOnClickListener(new ActionClickListener(() =>
            {
                // This works the same way as the favorite toggle, with the offline presenter's
                // list deciding the requested new state.
                var isOfflineToggle = !offlineListPresenter.Offlines.Any(f => f.Product.Id == model.Product.Id);
                onOfflineTap(model, isOfflineToggle, () =>
                {
                    holder.OfflineButton.SetImageResource(isOfflineToggle ? Resource.Drawable.icone_favoris_hors_ligne_pleine : Resource.Drawable.icone_favoris_hors_ligne_vide);
                });
                // The read button is refreshed right after onOfflineTap returns, whether or not
                // that call has invoked its completion action yet.
                UpdateReadButton(holder, model);
            }));

            // The last row hides its divider but keeps its space, because Invisible still takes
            // part in layout.
            holder.Divider.Visibility = isLast ? ViewStates.Invisible : ViewStates.Visible;
        }

        /// <summary>
        /// Both handlers close over this holder and model and are stored on the holder, so the next
        /// bind of the holder can find and remove exactly these instances.
        /// </summary>
        void BindDownloadProgress(ProductListRecyclerViewHolder holder, ProductListViewModel model)
        {
            var onDownloadProgress = new DownloadProgress((sender, e) =>
            {
                try
                {
                    // Events for any product other than the one currently stamped on the view are
                    // ignored.
                    if (e.ProductId != holder.ProductDownloadProgressView.ProductId) return;

                    // A non-null Percent shows the overlay at that value, and a null Percent hides
                    // it.
                    if (e.Percent != null)
                    {
                        holder.ProductDownloadProgressView.Progress = e.Percent.Value;
                        holder.ProductDownloadProgressView.Visibility = ViewStates.Visible;
                        holder.ProductDownloadProgressView.Invalidate();
                    }
                    else
                    {
                        holder.ProductDownloadProgressView.Visibility = ViewStates.Invisible;
                    }
                }
                catch
                {
                }
            });

            productFileService.Register(model.Product.Id, onDownloadProgress);
            downloadProgressDelegates.Add(new Tuple<int, DownloadProgress>(model.Product.Id, onDownloadProgress));
            holder.OnDownloadProgress = onDownloadProgress;

            var onDownloadCompleted = new DownloadCompleted((sender, e) =>
            {
                try
                {
                    // The holder may have been recycled for another book since registration;
                    // events are dropped when the view no longer shows this model's product.
                    if (model.Product.Id != holder.ProductDownloadProgressView.ProductId) return;

                    // The read button is refreshed only for this product's completion. Afterwards
                    // the overlay's visibility is set from whether the service still reports a
                    // download in progress.
                    if (e.ProductId == model.Product.Id)
                    {
                        UpdateReadButton(holder, model);
                    }

                    holder.ProductDownloadProgressView.Visibility = productFileService.IsDownloading(model.Product.Id) ? ViewStates.Visible : ViewStates.Invisible;
                }
                catch
                {
                }

            });
            productFileService.Register(model.Product.Id, onDownloadCompleted);
            downloadCompletedDelegates.Add(new Tuple<int, DownloadCompleted>(model.Product.Id, onDownloadCompleted));
            holder.OnDownloadCompleted = onDownloadCompleted;
        }

        /// <summary>
        /// Matches entries by product id. ToList materializes the matches so List.ForEach can
        /// remove each handler from the service, and RemoveAll then drops them from the list.
        /// Exceptions are reported rather than thrown, so a bind continues after a failed removal.
        /// </summary>
        void UnbindDownloadProgress(ProductListViewModel model)
        {
            try
            {
                downloadProgressDelegates.Where(l => l.Item1 == model.Product.Id).ToList().ForEach(l => productFileService.Remove(model.Product.Id, l.Item2));
                downloadProgressDelegates.RemoveAll(l => l.Item1 == model.Product.Id);

                downloadCompletedDelegates.Where(l => l.Item1 == model.Product.Id).ToList().ForEach(l => productFileService.Remove(model.Product.Id, l.Item2));
                downloadCompletedDelegates.RemoveAll(l => l.Item1 == model.Product.Id);
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex, null, LogLevel.Error);
            }
        }

        /// <summary>
        /// Matches by delegate instance rather than by product id. On a holder's first bind,
        /// OnDownloadProgress and OnDownloadCompleted are null, and because every stored delegate
        /// is non-null, nothing is removed.
        /// </summary>
        void UnbindDownloadProgress(ProductListRecyclerViewHolder holder)
        {
            try
            {
                downloadProgressDelegates.Where(l => l.Item2 == holder.OnDownloadProgress).ToList().ForEach(l => productFileService.Remove(l.Item1, l.Item2));
                downloadProgressDelegates.RemoveAll(l => l.Item2 == holder.OnDownloadProgress);

                downloadCompletedDelegates.Where(l => l.Item2 == holder.OnDownloadCompleted).ToList().ForEach(l => productFileService.Remove(l.Item1, l.Item2));
                downloadCompletedDelegates.RemoveAll(l => l.Item2 == holder.OnDownloadCompleted);
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex, null, LogLevel.Error);
            }
        }

        /// <summary>
        /// If the product is offline and its file is available locally, the button shows the books
        /// icon and calls onReadTap. If it is offline but the file is missing, the button shows the
        /// sync icon and calls onSyncTap. If it is not offline, the button always opens the reader.
        /// </summary>
        async void UpdateReadButton(ProductListRecyclerViewHolder holder, ProductListViewModel model)
        {
            var isOffline = offlineListPresenter.Offlines.Any(f => f.Product.Id == model.Product.Id);
            if (isOffline)
            {
                var isFileAvailable = Task.Run(() => productFileService.IsFileAvailableInLocal(model.Product)).Result;
                if (isFileAvailable)
                {
                    holder.ReadButton.SetImageResource(Resource.Drawable.icone_livres);
                    holder.ReadButton.SetOnClickListener(new ActionClickListener(() =>
                    {
                        onReadTap(model);
                    }));
                }
                else
                {
                    holder.ReadButton.SetImageResource(Resource.Drawable.icone_books_synchronisation);
                    holder.ReadButton.SetOnClickListener(new ActionClickListener(() =>
                    {
                        onSyncTap(model);
                    }));
                }
            }
            else
            {
                holder.ReadButton.SetImageResource(Resource.Drawable.icone_livres);
                holder.ReadButton.SetOnClickListener(new ActionClickListener(() =>
                {
                    onReadTap(model);
                }));
            }
        }
    }

    /// <summary>
    /// Caches the row's child views, which are looked up once by resource id.
    /// </summary>
    public class ProductListRecyclerViewHolder : RecyclerView.ViewHolder
    {
        public ProductListRecyclerViewHolder(View itemView) : base(itemView)
        {
            TitleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            AuthorTextView = itemView.FindViewById<TextView>(Resource.Id.authorTextView);
            ReadButton = itemView.FindViewById<ImageView>(Resource.Id.readImageButton);
            FavoriteButton = itemView.FindViewById<ImageView>(Resource.Id.favoriteImageButton);
            OfflineButton = itemView.FindViewById<ImageView>(Resource.Id.offlineImageButton);
            DelayLoadedImage = itemView.FindViewById<DelayLoadedImage>(Resource.Id.productDelayLoadedImage);
            ProductDownloadProgressView = itemView.FindViewById<AndroidBase.Controls.ProductDownloadProgressView>(Resource.Id.productDownloadProgress);
            ReadProgress = itemView.FindViewById<ProgressBar>(Resource.Id.readProgressBar);
            Divider = itemView.FindViewById<View>(Resource.Id.divider);
            ProductTypeIconImageView = itemView.FindViewById<ImageView>(Resource.Id.productTypeIconeImageView);
        }

        public TextView TitleTextView { get; set; }
        public TextView AuthorTextView { get; set; }
        public ImageView ReadButton { get; set; }
        public ImageView FavoriteButton { get; set; }
        public ImageView OfflineButton { get; set; }
        public DelayLoadedImage DelayLoadedImage { get; set; }
        public AndroidBase.Controls.ProductDownloadProgressView ProductDownloadProgressView { get; set; }
        public ProgressBar ReadProgress { get; set; }
        public View Divider { get; set; }
        public ImageView ProductTypeIconImageView { get; set; }
        /// <summary>
        /// These two properties hold the handlers from the holder's most recent bind, which
        /// UnbindDownloadProgress(holder) uses to find and remove them.
        /// </summary>
        public DownloadProgress OnDownloadProgress { get; set; }
        public DownloadCompleted OnDownloadCompleted { get; set; }
    }
}
