/*
 * Base fragment for screens shown inside MainActivity, where each screen states how the shared
 * toolbar should look. On view creation it inflates the subclass layout with binding and pushes
 * its hamburger-or-back choice, title flag and logo flag to MainActivity. It also forwards
 * configuration changes and activity creation to the activity's drawer toggle. Hosted by any other
 * activity, all of this is skipped.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace PelriRia.MobileApp.Android.Views.Base
{
    public abstract class BaseFragment : MvxFragment
    {
        protected abstract int FragmentId { get; }
        /// <summary>
        /// Defaults are a back arrow, no title and a visible logo; subclasses override these to
        /// change them.
        /// </summary>
        protected virtual bool ShowHamburgerMenu { get; set; }
        protected virtual bool ShowToolbarTitle { get; set; }
        protected virtual bool ShowToolbarPelriRiaLogo { get; set; } = true;

        protected BaseFragment()
        {
            // Keeps the fragment instance across activity recreation.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflates with no parent, so the layout's root is returned unattached and MvvmCross
            // binds it to this fragment's view model.
            View view = this.BindingInflate(FragmentId, null);

            if (Activity is MainActivity activity)
            {
                if (activity.Toolbar != null)
                {
                    // Switches the toolbar on every view creation, so returning to a screen
                    // restores its own button choice.
                    if (ShowHamburgerMenu)
                    {
                        activity.ShowHamburguerMenu();
                    }
                    else
                    {
                        activity.ShowBackButton();
                    }
                    // These setters apply at once because MainActivity's toolbar already exists
                    // here.
                    activity.ShowToolbarTitle = ShowToolbarTitle;
                    activity.ShowToolbarPelriRiaLogo = ShowToolbarPelriRiaLogo;
                }
            }

            return view;
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            if (Activity is MainActivity activity && activity.Toolbar != null)
            {
                // Keeps the drawer toggle's layout in step after rotation or other configuration
                // changes.
                activity.DrawerToggle?.OnConfigurationChanged(newConfig);
            }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            if (!(Activity is MainActivity activity))
                return;

            if (activity?.Toolbar != null)
            {
                // Brings the hamburger or arrow indicator in line with the drawer's current state
                // once the activity is ready.
                activity.DrawerToggle?.SyncState();
            }
        }

        /// <summary>
        /// Returns silently when the host is not MainActivity; ShowBackButton below works the same
        /// way.
        /// </summary>
        public void ShowHamburguerMenu()
        {
            if (!(Activity is MainActivity activity))
                return;

            activity.ShowHamburguerMenu();
        }

        public void ShowBackButton()
        {
            if (!(Activity is MainActivity activity))
                return;

            activity.ShowBackButton();
        }
    }

    /// <summary>
    /// Hides the untyped ViewModel with a typed one; the getter casts, so a view model of another
    /// type throws InvalidCastException.
    /// </summary>
    public abstract class BaseFragment<TViewModel> : BaseFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
