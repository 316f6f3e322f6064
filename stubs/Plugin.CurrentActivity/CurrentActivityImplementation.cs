// Stand-in for Plugin.CurrentActivity's implementation: nothing in the app reads what it tracks.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
    class CurrentActivityImplementation : ICurrentActivity
    {
        public void Init(Activity activity, Bundle bundle)
        {
        }
    }
}
