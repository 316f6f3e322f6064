// Replacement of MvvmCross MvxFragment: a fragment with a view model, bound to the layout it inflates.
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    /// <summary>
    /// The presenter sets ViewModel before the fragment is added. BindingInflate binds the layout's
    /// MvxBind attributes to it. The view model hears the same lifecycle calls as from MvxActivity.
    /// </summary>
    public abstract class MvxFragment : AndroidX.Fragment.App.Fragment, IMvxAndroidBindingContextOwner
    {
        IMvxViewModel viewModel;

        protected MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(() => Activity);
        }

        public MvxAndroidBindingContext BindingContext { get; }

        public IMvxViewModel ViewModel
        {
            get => viewModel;
            set
            {
                viewModel = value;
                BindingContext.DataContext = value;
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        public override void OnDestroyView()
        {
            BindingContext.ClearAllBindings();
            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            ViewModel?.ViewDestroy();
            base.OnDestroy();
        }
    }
}
