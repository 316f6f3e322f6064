// Replacement of MvvmCross MvxApplication.
namespace MvvmCross.ViewModels
{
    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Registers TMvxAppStart as the IMvxAppStart, constructor-injected on first resolve.
        /// </summary>
        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
        {
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxAppStart>(() => Mvx.IoCProvider.IoCConstruct<TMvxAppStart>());
        }
    }
}
