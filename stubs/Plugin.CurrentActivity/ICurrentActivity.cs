// Stand-in for Plugin.CurrentActivity.ICurrentActivity.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        /// <summary>
        /// Only Init is declared here; the plugin's interface also gives the current Activity and
        /// its state events.
        /// </summary>
        void Init(Activity activity, Bundle bundle);
    }
}
