// Replacement of MvvmCross's top-activity tracking, fed by the lifecycle of MvxActivity.
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace MvvmCross.Platforms.Android
{
    internal sealed class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        static readonly List<Activity> alive = new List<Activity>();
        static Activity top;

        public Activity Activity
        {
            get { lock (alive) return top; }
        }

        /// <summary>The MvvmCross activities created and not destroyed, oldest first.</summary>
        internal static Activity[] Alive
        {
            get { lock (alive) return alive.ToArray(); }
        }

        internal static void Created(Activity activity)
        {
            lock (alive)
            {
                alive.Add(activity);
                top = activity;
            }
        }

        internal static void Resumed(Activity activity)
        {
            lock (alive)
                top = activity;
        }

        internal static void Destroyed(Activity activity)
        {
            lock (alive)
            {
                alive.Remove(activity);
                if (top == activity)
                    top = alive.LastOrDefault();
            }
        }
    }
}
