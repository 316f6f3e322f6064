// Replacement of MvvmCross MvxAndroidSetup: the Android side of the start sequence.
using Android.App;
using Android.Content;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.Presenters;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Core
{
    /// <summary>
    /// Gives the core setup the device's UI thread, the app's assets as resources and the Android
    /// view presenter, and registers IMvxAndroidCurrentTopActivity. Run once per process by the
    /// first MvvmCross activity (see MvxAndroidApplication for how the setup class is named).
    /// </summary>
    public abstract class MvxAndroidSetup : MvxSetup
    {
        /// <summary>The [Application] instance.</summary>
        protected Context ApplicationContext => Application.Context;

        public override void Initialize()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            base.Initialize();
        }

        protected override MvxMainThreadAsyncDispatcher CreateMainThreadDispatcher() => new MvxAndroidMainThreadDispatcher();

        protected override IMvxResourceLoader CreateResourceLoader() => new MvxAndroidResourceLoader(ApplicationContext);

        /// <summary>Shows the views of the setup's own assembly.</summary>
        protected override IMvxViewPresenter CreateViewPresenter() => new Presenters.MvxAndroidViewPresenter(new[] { GetType().Assembly });
    }
}
