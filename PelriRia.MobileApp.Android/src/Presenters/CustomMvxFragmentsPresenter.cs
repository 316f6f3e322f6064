/*
 * Android view presenter that adds a list of activity names, empty from construction, and
 * otherwise defers to MvvmCross, including in ShowIntent.
 */
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.OS;
using MvvmCross.Platforms.Android.Presenters;

namespace PelriRia.MobileApp.Android.Presenters
{
    public class CustomMvxFragmentsPresenter : MvxAndroidViewPresenter
    {
        public CustomMvxFragmentsPresenter(IEnumerable<Assembly> AndroidViewAssemblies) : base(AndroidViewAssemblies)
        {
            // Starting from an empty list lets callers add names without checking for null.
            ClearTopActivities = new List<string>();
        }

        public List<string> ClearTopActivities { get; set; }

        protected override void ShowIntent(Intent intent, Bundle bundle)
        {
            base.ShowIntent(intent, bundle);
        }
    }
}
