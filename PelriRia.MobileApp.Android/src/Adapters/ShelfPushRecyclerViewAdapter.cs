/*
 * Fills the horizontal list of one home shelf with product covers. HomeRecyclerViewAdapter creates
 * a new instance each time it binds a shelf row. Covers are sized and hidden when a holder is
 * created, then given an image URL and shown when bound. Tapping a cover reports the whole shelf
 * together with the tapped product's id, and spacing is added to the right of every cover except
 * the last.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PelriRia.MobileApp.AndroidBase.Helpers;
using PelriRia.MobileApp.AndroidBase.ProductImages;
using PelriRia.MobileApp.AndroidBase.Shared;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Android.Adapters
{
    public class ShelfPushRecyclerViewAdapter : RecyclerView.Adapter
    {
        private readonly Context context;
        private readonly IList<ProductModel> items;
        private readonly ShelfPushContentModel model;
        private readonly Action<ShelfPushContentModel, int> productTapAction;

        public ShelfPushRecyclerViewAdapter(Context context, ShelfPushContentModel model, Action<ShelfPushContentModel, int> productTapAction)
        {
            this.context = context;
            this.model = model;
            // The product list is read from the shelf once, at construction, and ItemCount and
            // binding both use it.
            items = this.model.Products;
            this.productTapAction = productTapAction;
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.home_shelf_push_item, parent, false);
            var holder = new ShelfPushRecyclerViewHolder(itemView);
            var productImageSize = StyleHelpers.GetProductImageSize(parent.Context);

            var width = (int)productImageSize.Width;
            var height = (int)productImageSize.Height;

            // The container and, when present, its inner image view both get the size returned by
            // StyleHelpers. The image stays hidden until a product is bound.
            holder.ImageContainer.LayoutParameters.Width = width;
            holder.ImageContainer.LayoutParameters.Height = height;

            if (holder.ImageContainer.ProductImageView != null)
            {
                holder.ImageContainer.ProductImageView.LayoutParameters.Width = width;
                holder.ImageContainer.ProductImageView.LayoutParameters.Height = height;
            }

            holder.ImageContainer.HideImage();

            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var isLast = position == ItemCount - 1;
            var product = items[position];
            

            var holder = viewHolder as ShelfPushRecyclerViewHolder;
            // The URL and content description are set before ShowImage, so the cover appears with
            // the bound product's data.
            holder.ImageContainer.ImageUrl = product.ImageUrl;
            holder.ImageContainer.ContentDescription = product.Title;

            holder.ImageContainer.ShowImage();

            ViewHelpers.SetBookTypeIconSource(holder.ProductTypeIconImageView, product);

            // The callback receives the whole shelf and the product id, not the position, so the
            // caller can find the product within the shelf.
            holder.ImageContainer.SetOnClickListener(new ActionClickListener(() => productTapAction(model, product.Id)));

            // JavaCast exposes the Java margin parameters so RightMargin can be set. Covers get a
            // 16dp gap on their right, and the last cover gets 0dp so no trailing space is left.
            var imageContainerLayoutParams = holder.ImageContainer.LayoutParameters.JavaCast<ViewGroup.MarginLayoutParams>();
            imageContainerLayoutParams.RightMargin = (int)DisplayMetrics.ConvertDpToPixel(context, isLast ? 0 : 16);
            holder.ImageContainer.LayoutParameters = imageContainerLayoutParams;
        }
    }

    public class ShelfPushRecyclerViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Both views are found by resource id in the inflated home_shelf_push_item layout.
        /// </summary>
        public ShelfPushRecyclerViewHolder(View itemView) : base(itemView)
        {
            ImageContainer = itemView.FindViewById<ProductImageViewContainer>(Resource.Id.shelfPushImageContainer);
            ProductTypeIconImageView = ItemView.FindViewById<ImageView>(Resource.Id.productTypeIconeImageView);
        }

        public ProductImageViewContainer ImageContainer { get; private set; }
        public ImageView ProductTypeIconImageView { get; private set; }
    }
}
