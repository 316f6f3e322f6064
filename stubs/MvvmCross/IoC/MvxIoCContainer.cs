// Replacement of MvvmCross's IoC container behind Mvx.IoCProvider.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.IoC
{
    /// <summary>
    /// Failed lookups and constructions throw InvalidOperationException here, whereas MvvmCross
    /// throws its own MvxIoCResolveException.
    /// </summary>
    internal sealed class MvxIoCContainer : IMvxIoCProvider
    {
        private sealed class Entry
        {
            public Func<object> Get;
            public bool IsSingleton;
        }

        private readonly Dictionary<Type, Entry> entries = new Dictionary<Type, Entry>();

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => RegisterSingleton(typeof(TInterface), theObject);

        public void RegisterSingleton(Type tInterface, object theObject)
            => Set(tInterface, new Entry { Get = () => theObject, IsSingleton = true });

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            object value = null;
            var built = false;
            var gate = new object();
            Set(typeof(TInterface), new Entry
            {
                IsSingleton = true,
                Get = () =>
                {
                    lock (gate)
                    {
                        if (!built)
                        {
                            value = theConstructor();
                            built = true;
                        }
                        return value;
                    }
                }
            });
        }

        public void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
            => RegisterSingleton(constructor);

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
            => Set(typeof(TFrom), new Entry { Get = () => IoCConstruct(typeof(TTo)) });

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
            => Set(typeof(TInterface), new Entry { Get = () => constructor() });

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public T GetSingleton<T>() where T : class
        {
            var entry = Find(typeof(T));
            if (entry == null || !entry.IsSingleton)
                throw new InvalidOperationException("No singleton registered for " + typeof(T).FullName);
            return (T)entry.Get();
        }

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        internal bool CanResolve(Type type) => Find(type) != null;

        internal object Resolve(Type type)
        {
            var entry = Find(type) ?? throw new InvalidOperationException("Nothing registered for " + type.FullName);
            return entry.Get();
        }

        internal bool TryResolve(Type type, out object resolved)
        {
            var entry = Find(type);
            resolved = entry?.Get();
            return entry != null;
        }

        /// <summary>
        /// Takes the public constructor with the most parameters that can all be given: registered
        /// types are resolved, unregistered optional parameters take their default values.
        /// </summary>
        internal object IoCConstruct(Type type)
        {
            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => p.IsOptional || CanResolve(p.ParameterType)));
            if (constructor == null)
            {
                var missing = type.GetConstructors().SelectMany(c => c.GetParameters())
                    .Where(p => !p.IsOptional && !CanResolve(p.ParameterType))
                    .Select(p => p.ParameterType.FullName).Distinct();
                throw new InvalidOperationException("Cannot construct " + type.FullName + ": nothing registered for "
                    + string.Join(", ", missing));
            }

            var args = constructor.GetParameters()
                .Select(p => TryResolve(p.ParameterType, out var value) ? value : (p.HasDefaultValue ? p.DefaultValue : null))
                .ToArray();
            return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private void Set(Type type, Entry entry)
        {
            lock (entries)
                entries[type] = entry;
        }

        private Entry Find(Type type)
        {
            lock (entries)
                return entries.TryGetValue(type, out var entry) ? entry : null;
        }
    }
}
