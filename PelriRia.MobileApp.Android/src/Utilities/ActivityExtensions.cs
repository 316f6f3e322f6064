/*
 * Marks an activity's window secure, so the system blocks screenshots and screen recording of its
 * content.
 */
using Android.App;
using Android.Views;

namespace PelriRia.MobileApp.Android.Utilities
{
    public static class ActivityExtensions
    {
        public static void DisableScreenShots(this Activity activity)
        {
            activity.Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
        }
    }
}
