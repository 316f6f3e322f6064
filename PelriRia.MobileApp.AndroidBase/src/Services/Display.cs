using Android.App;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    /// <summary>
    /// The device screen, read from the application's display metrics on each call: sizes in
    /// pixels, dots per inch along each axis.
    /// </summary>
    public class Display : IDisplay
    {
        public int Height => Application.Context.Resources.DisplayMetrics.HeightPixels;

        public int Width => Application.Context.Resources.DisplayMetrics.WidthPixels;

        public double Xdpi => Application.Context.Resources.DisplayMetrics.Xdpi;

        public double Ydpi => Application.Context.Resources.DisplayMetrics.Ydpi;

        /// <summary>The number of pixels that span this many inches across the screen.</summary>
        public double WidthRequestInInches(double inches)
        {
            return inches * Xdpi;
        }

        /// <summary>The number of pixels that span this many inches down the screen.</summary>
        public double HeightRequestInInches(double inches)
        {
            return inches * Ydpi;
        }
    }
}
