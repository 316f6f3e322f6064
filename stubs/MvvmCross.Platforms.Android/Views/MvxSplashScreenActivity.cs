// Replacement of MvvmCross MvxSplashScreenActivity: the launcher activity that starts the app.
using Android.OS;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// OnCreate shows the splash layout; the setup does not run yet, so the activity's own OnCreate
    /// (Forms.Init...) finishes first, as while MvvmCross sets up in the background. Once resumed it
    /// queues the setup and the app start (IMvxAppStart) on the UI thread, so work already queued
    /// there runs first.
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
