// Replacement of MvvmCross's per-process Android setup holder.
using System;

namespace MvvmCross.Platforms.Android.Core
{
    internal static class MvxAndroidSetupSingleton
    {
        static readonly object gate = new object();
        static Type setupType;
        static MvxAndroidSetup setup;
        static bool initializing;

        /// <summary>Named by MvxAndroidApplication when the [Application] class is created.</summary>
        internal static void RegisterSetupType(Type type)
        {
            lock (gate)
                setupType = type;
        }

        /// <summary>
        /// Builds the setup and runs its Initialize the first time; later calls (and calls made
        /// while it runs) return the same setup.
        /// </summary>
        internal static MvxAndroidSetup EnsureInitialized()
        {
            MvxAndroidSetup created;
            lock (gate)
            {
                if (setup != null || initializing)
                    return setup;
                if (setupType == null)
                    throw new InvalidOperationException("No MvvmCross setup: the [Application] class must derive from MvxAndroidApplication<TSetup, TApplication>.");
                initializing = true;
                created = (MvxAndroidSetup)Activator.CreateInstance(setupType);
            }
            try
            {
                created.Initialize();
                lock (gate)
                    setup = created;
            }
            finally
            {
                lock (gate)
                    initializing = false;
            }
            return created;
        }
    }
}
