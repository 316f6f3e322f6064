// Replacement of MvvmCross MvxSplashScreenActivity: the launcher activity that starts the app.
using Android.OS;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// OnCreate runs the setup (through MvxActivity) and shows the splash layout; once resumed it
    /// queues the app start (IMvxAppStart) on the UI thread, so work already queued there runs first.
    /// </summary>
    public abstract class MvxSplashScreenActivity : MvxActivity
    {
        readonly int resourceId;

        protected MvxSplashScreenActivity(int resourceId = 0)
        {
            this.resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (resourceId != 0)
                SetContentView(resourceId);
        }

        protected override void OnResume()
        {
            base.OnResume();
            new Handler(Looper.MainLooper).Post(RunAppStart);
        }

        async void RunAppStart()
        {
            var setup = MvxAndroidSetupSingleton.EnsureInitialized();
            if (!Mvx.IoCProvider.Resolve<IMvxAppStart>().IsStarted)
                await setup.StartApp();
        }
    }
}
