/*
 * Builds the home screen list, where each entry is either a shelf or an editorial block. A shelf
 * (ShelfPushContentModel) is drawn as a title label above a horizontal list, which is filled by a
 * nested ShelfPushRecyclerViewAdapter. Every other item is drawn through an EditorialView.
 * GetItemViewType maps shelves to 0 and everything else to 1, and OnCreateViewHolder uses that
 * code to pick the holder class. OnBindViewHolder then dispatches on the holder's runtime type.
 * Taps go to two caller-supplied callbacks: product taps carry the shelf and a product id, while
 * label and editorial image taps carry a link string.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.ViewModels;
using PelriRia.MobileApp.AndroidBase.Shared;
using PelriRia.MobileApp.Android.Controls;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Shared;
using System;
using System.Collections.Generic;

namespace PelriRia.MobileApp.Android.Adapters
{
    public class HomeRecyclerViewAdapter : RecyclerView.Adapter
    {
        private readonly Context context;
        private readonly Action<ShelfPushContentModel, int> productTapAction;
        private readonly Action<string> editorialTapAction;

        public HomeRecyclerViewAdapter(Context context, List<HomeItemContentModel> items, Action<ShelfPushContentModel, int> productTapAction, Action<string> editorialTapAction)
        {
            this.context = context;
            Items = items;
            this.productTapAction = productTapAction;
            this.editorialTapAction = editorialTapAction;
        }

        /// <summary>
        /// Items can be replaced from outside; ItemCount reads Items.Count on each call, but
        /// RecyclerView only asks again after a Notify call on the adapter.
        /// </summary>
        public List<HomeItemContentModel> Items { get; set; }

        public override int ItemCount
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// Any item that is not a shelf gets code 1, and BindEditorialViewHolder later casts such
        /// items to EditorialModel.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return Items[position] is ShelfPushContentModel ? 0 : 1;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder viewHolder;

            if (viewType == 0)
            {
                viewHolder = InitShelfViewHolder(parent);
            }
            else
            {
                viewHolder = InitEditorialViewHolder(parent);
            }

            return viewHolder;
        }

        /// <summary>
        /// Each holder wraps a freshly built view created from the parent's context, so no XML
        /// inflation happens here.
        /// </summary>
        RecyclerView.ViewHolder InitShelfViewHolder(ViewGroup parent)
        {
            return new HomeShelfRecyclerViewHolder(new ShelfPushView(parent.Context));
        }

        RecyclerView.ViewHolder InitEditorialViewHolder(ViewGroup parent)
        {
            return new HomeEditorialRecyclerViewHolder(new EditorialView(parent.Context));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (viewHolder is HomeShelfRecyclerViewHolder)
            {
                BindShelfViewHolder(viewHolder as HomeShelfRecyclerViewHolder, position);
            }
            else
            {
                BindEditorialViewHolder(viewHolder as HomeEditorialRecyclerViewHolder, position);
            }
        }

        /// <summary>
        /// Holders are recycled, so every bind replaces the click listener, text, margins and
        /// nested adapter left over from the previous position.
        /// </summary>
        void BindShelfViewHolder(HomeShelfRecyclerViewHolder homeShelfRecyclerViewHolder, int position)
        {
            var isTop = position == 0;
            // With a single-item list both isTop and isLast are true, so that row gets the 16dp
            // top margin and the 16dp bottom margin.
            var isLast = position == ItemCount - 1;

            var model = Items[position] as ShelfPushContentModel;

            // The closure captures this position's model, so a tap on the label opens the
            // SelectionUrl of the shelf currently shown.
            homeShelfRecyclerViewHolder.Label.SetOnClickListener(new ActionClickListener(() =>
            {
                editorialTapAction?.Invoke(model.SelectionUrl);
            }));
            homeShelfRecyclerViewHolder.Label.Text = model.Title;
            // Copying the existing parameters keeps the width, height and other settings from the
            // view while the margins are overwritten. For example, the first shelf gets a 16dp top
            // margin and later shelves get 42dp, both converted to pixels for the device density.
            var labelLayoutParameters = new LinearLayout.LayoutParams(homeShelfRecyclerViewHolder.Label.LayoutParameters);
            labelLayoutParameters.TopMargin = (int)DisplayMetrics.ConvertDpToPixel(context, isTop ? 16 : 42);
            labelLayoutParameters.BottomMargin = (int)DisplayMetrics.ConvertDpToPixel(context, 16);
            homeShelfRecyclerViewHolder.Label.LayoutParameters = labelLayoutParameters;

            // A new nested adapter is created on each bind, so the horizontal list always shows
            // the products of the shelf bound to this row.
            homeShelfRecyclerViewHolder.HorizontalRecyclerView.SetAdapter(new ShelfPushRecyclerViewAdapter(context, model, productTapAction));
            homeShelfRecyclerViewHolder.HorizontalRecyclerView.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false));
            var horizontalRecyclerViewLayoutParameters = new LinearLayout.LayoutParams(homeShelfRecyclerViewHolder.HorizontalRecyclerView.LayoutParameters);
            // Only the last row of the whole list gets a 16dp gap below its horizontal list; the
            // other rows get 0.
            horizontalRecyclerViewLayoutParameters.BottomMargin = (int)DisplayMetrics.ConvertDpToPixel(context, isLast ? 16 : 0);
            homeShelfRecyclerViewHolder.HorizontalRecyclerView.LayoutParameters = horizontalRecyclerViewLayoutParameters;
        }

        void BindEditorialViewHolder(HomeEditorialRecyclerViewHolder homeEditorialRecyclerViewHolder, int position)
        {
            var isTop = position == 0;
            var isLast = position == ItemCount - 1;

            var model = Items[position] as EditorialModel;

            // TypeId 1 builds with 16 as the second argument, and types 2 and 3 use 0. Type 3 also
            // passes true as an extra argument. Any other TypeId skips BuildView.
            if (model.TypeId == 1)
            {
                homeEditorialRecyclerViewHolder.View.BuildView(model, 16, isTop, isLast);
            }
            else if (model.TypeId == 2)
            {
                homeEditorialRecyclerViewHolder.View.BuildView(model, 0, isTop, isLast);
            }

            if (model.TypeId == 3)
            {
                homeEditorialRecyclerViewHolder.View.BuildView(model, 0, isTop, isLast, true);
            }

            homeEditorialRecyclerViewHolder.ImageView1.SetOnClickListener(new ActionClickListener(() => { editorialTapAction.Invoke(model.FirstLink); }));
            // The second image falls back to FirstLink when SecondLink is null, so both images
            // then open the same link.
            homeEditorialRecyclerViewHolder.ImageView2.SetOnClickListener(new ActionClickListener(() => { editorialTapAction.Invoke(model.SecondLink ?? model.FirstLink); }));

        }
    }

    /// <summary>
    /// Caches the children exposed by EditorialView. The item view must be an EditorialView,
    /// because the constructor reads its members right after the as cast.
    /// </summary>
    public class HomeEditorialRecyclerViewHolder : RecyclerView.ViewHolder
    {
        public HomeEditorialRecyclerViewHolder(View itemView) : base(itemView)
        {
            View = itemView as EditorialView;
            LinearLayout = View.LinearLayout;
            ImageView1 = View.ImageView1;
            ImageView2 = View.ImageView2;
        }

        public EditorialView View { get; set; }
        public LinearLayout LinearLayout { get; set; }
        public ImageView ImageView1 { get; set; }
        public ImageView ImageView2 { get; set; }
    }

    public class HomeShelfRecyclerViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// The label and the horizontal list are found by resource id inside the ShelfPushView
        /// passed in by InitShelfViewHolder.
        /// </summary>
        public HomeShelfRecyclerViewHolder(View itemView) : base(itemView)
        {
            Label = itemView.FindViewById<TextView>(Resource.Id.shelfPushLabelTextView);
            HorizontalRecyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.shelfPushRecyclerView);
        }

        public TextView Label { get; private set; }
        public RecyclerView HorizontalRecyclerView { get; private set; }
    }
}
