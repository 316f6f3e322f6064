// Stand-in for Google.Android.Material.Navigation (Mono.Android's Material bindings): the drawer's navigation view.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Navigation
{
    /// <summary>
    /// Unlike Material's NavigationView, this stub has no menu, header or item listener.
    /// </summary>
    public class NavigationView : FrameLayout
    {
        public NavigationView(Context context) : base(context) { }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public interface IOnNavigationItemSelectedListener : IJavaObject
        {
            bool OnNavigationItemSelected(IMenuItem menuItem);
        }
    }
}
