// Replacement of MvvmCross MvxSetup: the start sequence shared by the platform setups.
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    /// <summary>
    /// The platform setup derives from this and gives the main thread, the resource loader and the
    /// view presenter; then calls Initialize() once and StartApp() to open the first screen.
    /// </summary>
    public abstract class MvxSetup
    {
        public IMvxApplication App { get; private set; }

        /// <summary>
        /// Registers the platform's services and the core ones, then builds the app (CreateApp may
        /// register the app's services first) and runs its Initialize().
        /// </summary>
        public virtual void Initialize()
        {
            var ioc = Mvx.IoCProvider;
            var dispatcher = CreateMainThreadDispatcher();
            ioc.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
            ioc.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(dispatcher);
            ioc.RegisterSingleton(CreateResourceLoader());
            ioc.RegisterSingleton(CreateViewPresenter());
            ioc.RegisterSingleton<IMvxViewDispatcher>(new MvxViewDispatcher());
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            ioc.RegisterSingleton<IMvxLogProvider>(new MvxLogProvider());

            App = CreateApp();
            ioc.RegisterSingleton(App);
            App.Initialize();
        }

        /// <summary>Runs the registered IMvxAppStart (see MvxApplication.RegisterCustomAppStart).</summary>
        public Task StartApp(object hint = null)
        {
            return Mvx.IoCProvider.Resolve<IMvxAppStart>().Start(hint);
        }

        protected abstract IMvxApplication CreateApp();

        protected abstract MvxMainThreadAsyncDispatcher CreateMainThreadDispatcher();

        protected abstract IMvxResourceLoader CreateResourceLoader();

        protected abstract IMvxViewPresenter CreateViewPresenter();
    }
}
