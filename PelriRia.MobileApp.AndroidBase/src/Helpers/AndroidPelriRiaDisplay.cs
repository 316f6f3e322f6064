/*
 * Adapts an injected display object to the app's display interface. Width and height come from
 * that object, while dp-to-pixel conversions use the application context's display density through
 * the ContextExtensions helpers.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Infrastructure.Graphics;

namespace PelriRia.MobileApp.AndroidBase.Helpers
{
    public class AndroidPelriRiaDisplay : IPelriRiaDisplay
    {
        readonly IDisplay display;
        public AndroidPelriRiaDisplay(IDisplay display)
        {
            this.display = display;
        }

        public float GetWidth()
        {
            return display.Width;
        }

        public float GetHeight()
        {
            return display.Height;
        }

        public float ConvertToPixels(int dp)
        {
            // ToPixels rounds to whole pixels, so 10 dp at density 2.5 gives 25. ConvertToDp below
            // does not round.
            return Application.Context.ToPixels(dp);            
        }

        public double ConvertToDp(int pixels)
        {
            return Application.Context.FromPixels(pixels);
        }
    }
}
