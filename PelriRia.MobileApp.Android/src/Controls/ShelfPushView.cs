/*
 * A vertical linear layout filled from the homeview_push_update_shelf layout, spanning the
 * parent's width with 16dp side margins and a height that wraps its content.
 */
using Android.Content;
using Android.Widget;
using PelriRia.MobileApp.Android.Utilities;

namespace PelriRia.MobileApp.Android.Controls
{
    public class ShelfPushView : LinearLayout
    {
        public ShelfPushView(Context context) : base(context)
        {
            this.Initialize(context);
        }

        private void Initialize(Context context)
        {
            var layoutParameters = new LayoutParams(-1, -2);
            layoutParameters.RightMargin = (int)DisplayMetrics.ConvertDpToPixel(Context, 16);
            layoutParameters.LeftMargin = (int)DisplayMetrics.ConvertDpToPixel(Context, 16);
            LayoutParameters = layoutParameters;
            Orientation = Orientation.Vertical;
            // Inflating with this view as root adds the layout's views as its children.
            Inflate(Context, Resource.Layout.homeview_push_update_shelf, this);
        }
    }
}
