/*
 * Binds a list of menu entries to rows inflated from one flyout layout, each row showing the
 * entry's text and icon. GetView reuses recycled rows and keeps their child views in a holder
 * stored on the row's Tag, so each child view is looked up once per inflated row.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using PelriRia.MobileApp.Android;

namespace PelriRia.MobileApp.Android.Menu
{
    public class MenuAdapter : ArrayAdapter<MenuItem>
    {
		/// <summary>
		/// The same layout resource is given to the base adapter and inflated in GetView, so both
		/// use one row shape.
		/// </summary>
		static int TemplateId = Resource.Layout.flyout_entry;
        private List<MenuItem> items;

        public MenuAdapter(Context context, List<MenuItem> items) : base(context, TemplateId, items)
        {
            // GetView reads entries from this list by position rather than through the base
            // adapter's item lookup.
            this.items = items;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            MenuViewHolder itemHolder;
            // A null convertView means no recycled row is available, so a row is inflated, its
            // child views are found once, and they are kept in a holder on Tag.
            if (convertView == null)
            {
                itemHolder = new MenuViewHolder();
                convertView = LayoutInflater.From(this.Context).Inflate(TemplateId, parent, false);
                itemHolder.DisplayName = convertView.FindViewById<TextView>(Resource.Id.txtFlyoutDisplayName);
                itemHolder.Icon = convertView.FindViewById<ImageView>(Resource.Id.imgIcon);

                convertView.Tag = itemHolder;
            }
            else
            {
                // A recycled row carries the holder that was set on its Tag when it was inflated.
                itemHolder = convertView.Tag as MenuViewHolder;
            }

            var itemForPosition = items[position];

            itemHolder.DisplayName.Text = itemForPosition.DisplayName;
            itemHolder.Icon.SetImageResource(itemForPosition.IconResourceId);
            return convertView;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object because a view's Tag holds a Java object.
    /// </summary>
    public class MenuViewHolder : Java.Lang.Object
    {
        public TextView DisplayName { get; set; }
        public ImageView Icon { get; set; }
    }
}
