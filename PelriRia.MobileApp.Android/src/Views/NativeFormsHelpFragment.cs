/*
 * Menu fragment that shows the Xamarin.Forms HelpPage. OnCreateView only defers to the base class.
 * OnViewCreated builds the page with the view model as its binding context and turns it into a
 * support fragment using the current top activity. It then places that fragment into this
 * fragment's FormsContainer before calling the base.
 */
using System;
using AndroidX.Fragment.App;
using Android.OS;
using Android.Views;
using RalvaLio.Pages;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Plugin.CurrentActivity;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Android.Views.Base;

namespace PelriRia.MobileApp.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    public class NativeFormsHelpFragment : BaseFragment<HelpViewModel>
    {
        protected override int FragmentId => Resource.Layout.NativeFormsHelpFragment;
        protected override bool ShowHamburgerMenu => true;
        protected override bool ShowToolbarTitle => false;
        protected override bool ShowToolbarPelriRiaLogo => true;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            var currentTopActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            var helpPage = new HelpPage();
            helpPage.BindingContext = ViewModel;

            var fragment = helpPage.CreateSupportFragment(currentTopActivity.Activity);

            // The child fragment manager is used because FormsContainer lives inside this
            // fragment's view, which also ties the page to this fragment's lifecycle.
            ChildFragmentManager.BeginTransaction()
                                .Replace(Resource.Id.FormsContainer, fragment)
                                .CommitAllowingStateLoss();
            base.OnViewCreated(view, savedInstanceState);
        }
    }
}
