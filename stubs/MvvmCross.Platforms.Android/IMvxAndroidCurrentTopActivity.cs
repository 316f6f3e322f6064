// Replacement of MvvmCross IMvxAndroidCurrentTopActivity: the activity on top of the app's stack.
using Android.App;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        /// <summary>The MvvmCross activity created or resumed last that is not destroyed; null before the first.</summary>
        Activity Activity { get; }
    }
}
