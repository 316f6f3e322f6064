/*
 * Toolbar-configuring fragment base that finds MainActivity through MvvmCross's current top
 * activity instead of the fragment's own host. It follows the same sequence as BaseFragment:
 * inflate with binding, set the toolbar button, title and logo, then forward configuration changes
 * and drawer sync. Its defaults differ, showing the title and hiding the logo, and it does not set
 * RetainInstance. Nothing happens when the top activity is not MainActivity.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace PelriRia.MobileApp.Android.Views.Base
{
    public abstract class BaseStateFragment : MvxFragment
    {
        protected abstract int FragmentId { get; }
        protected virtual bool ShowHamburgerMenu { get; set; }
        /// <summary>
        /// Title shown and logo hidden by default, the reverse of BaseFragment.
        /// </summary>
        protected virtual bool ShowToolbarTitle { get; set; } = true;
        protected virtual bool ShowToolbarPelriRiaLogo { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = this.BindingInflate(FragmentId, null);

            // Resolves the top activity at this moment, which may differ from the activity hosting
            // this fragment.
            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity as MainActivity;
            if (activity != null)
            {
                if (activity.Toolbar != null)
                {
                    if (ShowHamburgerMenu)
                    {
                        activity.ShowHamburguerMenu();
                    }
                    else
                    {
                        activity.ShowBackButton();
                    }
                    activity.ShowToolbarTitle = ShowToolbarTitle;
                    activity.ShowToolbarPelriRiaLogo = ShowToolbarPelriRiaLogo;
                }
            }

            return view;
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity as MainActivity;
            // The null-conditional covers a top activity that is not MainActivity, since the as
            // cast then gives null.
            if (activity?.Toolbar != null)
            {
                activity.DrawerToggle?.OnConfigurationChanged(newConfig);
            }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity as MainActivity;
            // Return early when the top activity is not MainActivity; the ?. on the next check is
            // then never needed.
            if (activity == null)
            {
                return;
            }
            if (activity?.Toolbar != null)
            {
                activity.DrawerToggle?.SyncState();
            }
        }
    }

    /// <summary>
    /// Derives from BaseFragment, so typed subclasses get BaseFragment's toolbar handling and
    /// defaults rather than those of the untyped class above.
    /// </summary>
    public abstract class BaseStateFragment<TViewModel> : BaseFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
