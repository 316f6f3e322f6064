// Replacement of MvvmCross MvxActivity: an activity with a view model, bound to its layout.
using System.Reflection;
using Android.OS;
using AndroidX.AppCompat.App;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// OnCreate runs the setup if it has not run, then takes the view model that the presenter put
    /// in the launching Intent. The layout given to SetContentView is inflated with its MvxBind
    /// bindings to the view model. The view model hears ViewAppearing (start), ViewAppeared
    /// (resume), ViewDisappearing (pause), ViewDisappeared (stop) and ViewDestroy (destroy).
    /// </summary>
    public abstract class MvxActivity : AppCompatActivity, IMvxAndroidBindingContextOwner
    {
        IMvxViewModel viewModel;

        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(() => this);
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

        protected override void OnCreate(Bundle bundle)
        {
            // The splash screen shows first; it runs the setup once it is up (MvxSplashScreenActivity).
            if (this is not MvxSplashScreenActivity)
                MvxAndroidSetupSingleton.EnsureInitialized();
            MvxAndroidCurrentTopActivity.Created(this);
            if (ViewModel == null)
                ViewModel = MvxAndroidViewPresenter.TakeViewModel(Intent) ?? LoadViewModel();
            base.OnCreate(bundle);
        }

        /// <summary>
        /// An activity started by an Intent that carries no view model (a notification, the
        /// launcher) gets a new one of the type it shows, loaded as navigation loads it.
        /// </summary>
        IMvxViewModel LoadViewModel()
        {
            var viewModelType = MvxAndroidViewPresenter.ViewModelTypeOf(GetType());
            if (viewModelType == null)
                return null;
            // The core replacement keeps its loader internal (no IMvxViewModelLoader is registered).
            var loader = typeof(MvxViewModel).Assembly.GetType("MvvmCross.ViewModels.MvxViewModelLoader", true);
            return (IMvxViewModel)loader.GetMethod("Load", BindingFlags.Public | BindingFlags.Static).Invoke(null,
                BindingFlags.DoNotWrapExceptions, null, new object[] { new MvxViewModelRequest(viewModelType, null, null), null }, null);
        }

        public override void SetContentView(int layoutResID)
        {
            SetContentView(this.BindingInflate(layoutResID, null));
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
            if (this is not MvxSplashScreenActivity)
                (Mvx.IoCProvider.Resolve<IMvxViewPresenter>() as MvxAndroidViewPresenter)?.HostStarted(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            MvxAndroidCurrentTopActivity.Resumed(this);
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
            MvxAndroidCurrentTopActivity.Destroyed(this);
            base.OnDestroy();
        }
    }
}
