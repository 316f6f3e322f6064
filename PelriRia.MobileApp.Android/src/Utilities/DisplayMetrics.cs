/*
 * Converts between dp and pixels using the density in dpi over the 160 dpi baseline; for example,
 * at 480 dpi, 10 dp gives 30 px.
 */
using Android.Content;

namespace PelriRia.MobileApp.Android.Utilities
{
    public static class DisplayMetrics
    {
        public static float ConvertDpToPixel(this Context context, float dp)
        {
            return dp * ((int)context.Resources.DisplayMetrics.DensityDpi / 160f);
        }

        public static float ConvertPixelsToDp(this Context context, float px)
        {
            return px / ((int)context.Resources.DisplayMetrics.DensityDpi / 160f);
        }
    }
}
