/*
 * Context extensions that convert between dp and pixels using the display density, and that hide
 * the soft keyboard.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;

namespace PelriRia.MobileApp.AndroidBase.Helpers
{
    public static class ContextExtensions
    {
        /// <summary>
        /// Multiplies by the density and rounds. For example, 3 dp at density 1.5 gives 4.5, which
        /// rounds to 4 because Math.Round rounds halves to even.
        /// </summary>
        public static float ToPixels(this Context self, double dp)
        {
            float px;
            using (var metrics = self.Resources.DisplayMetrics)
            {
                px = (float)Math.Round(dp * metrics.Density);
            }

            return px;
        }

        /// <summary>
        /// Divides by the density without rounding. For example, 45 px at density 1.5 gives 30.0
        /// dp.
        /// </summary>
        public static double FromPixels(this Context self, double pixels)
        {
            double dp;
            using (var metrics = self.Resources.DisplayMetrics)
            {
                dp = pixels / metrics.Density;
            }

            return dp;
        }

        /// <summary>
        /// Hides the keyboard for the window that the given view belongs to.
        /// </summary>
        public static void HideKeyboard(this Context self, View view)
        {
            var inputMethodManager = (InputMethodManager)self.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
        }

        /// <summary>
        /// Does nothing when no view has focus, because there is then no window token to pass.
        /// </summary>
        public static void HideKeyboard(this Activity activity)
        {
            var view = activity.CurrentFocus;

            if (view != null)
            {
                var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }
    }
}
