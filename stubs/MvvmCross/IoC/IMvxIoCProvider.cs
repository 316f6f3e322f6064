// Replacement of MvvmCross IMvxIoCProvider: registration and resolution of services.
using System;

namespace MvvmCross.IoC
{
    /// <summary>
    /// A later registration of a type replaces the earlier one.
    /// </summary>
    public interface IMvxIoCProvider
    {
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;

        /// <summary>Built once, on the first resolve.</summary>
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;

        void RegisterSingleton(Type tInterface, object theObject);

        /// <summary>A new TTo, constructor-injected, on each resolve.</summary>
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;

        /// <summary>The constructor runs on each resolve.</summary>
        void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;

        void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class;

        /// <summary>A new T through its public constructor whose parameters all resolve (optional ones
        /// that don't resolve take their defaults).</summary>
        T IoCConstruct<T>() where T : class;

        T Resolve<T>() where T : class;

        /// <summary>Like Resolve, but only for types registered as singletons.</summary>
        T GetSingleton<T>() where T : class;
    }
}
