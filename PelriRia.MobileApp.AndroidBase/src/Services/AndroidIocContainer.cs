/*
 * Implements the app's container interface by delegating to the MvvmCross IoC provider.
 */
using MvvmCross;
using PelriRia.MobileApp.EventSourcing;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class AndroidIocContainer : IContainer
    {
        public T Resolve<T>() where T : class
        {
            return Mvx.IoCProvider.Resolve<T>();
        }

        /// <summary>
        /// Builds a new instance with its dependencies injected, rather than resolving a registered
        /// one.
        /// </summary>
        public T BuildUp<T>() where T : class
        {
            return Mvx.IoCProvider.IoCConstruct<T>();
        }
    }
}
