// Replacement of MvvmCross MvxAndroidSetup<TApplication>.
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        /// <summary>A TApplication built through the IoC container; setups override it to register their services first.</summary>
        protected override IMvxApplication CreateApp() => Mvx.IoCProvider.IoCConstruct<TApplication>();
    }
}
