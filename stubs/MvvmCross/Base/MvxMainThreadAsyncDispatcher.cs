// Replacement of MvvmCross's main thread dispatcher base: the platform gives the two primitives.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    /// <summary>
    /// The platform derives from this, and MvxSetup registers the instance as both
    /// IMvxMainThreadDispatcher and IMvxMainThreadAsyncDispatcher.
    /// </summary>
    public abstract class MvxMainThreadAsyncDispatcher : IMvxMainThreadDispatcher, IMvxMainThreadAsyncDispatcher
    {
        public abstract bool IsOnMainThread { get; }

        public abstract bool RequestMainThreadAction(Action action);

        public Task ExecuteOnMainThreadAsync(Action action)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            void Run()
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            }

            if (IsOnMainThread)
                Run();
            else
                RequestMainThreadAction(Run);
            return done.Task;
        }

        /// <summary>
        /// Runs func on the registered main thread dispatcher, or on the calling thread when none is
        /// registered (no platform).
        /// </summary>
        internal static async Task<T> Run<T>(Func<T> func)
        {
            if (!Mvx.Container.TryResolve(typeof(IMvxMainThreadAsyncDispatcher), out var dispatcher))
                return func();
            var result = default(T);
            await ((IMvxMainThreadAsyncDispatcher)dispatcher).ExecuteOnMainThreadAsync(() => result = func());
            return result;
        }
    }
}
