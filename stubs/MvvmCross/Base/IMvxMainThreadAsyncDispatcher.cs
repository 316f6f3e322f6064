// Replacement of MvvmCross IMvxMainThreadAsyncDispatcher.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        /// <summary>
        /// Runs the action on the main thread (at once when already there); the task completes when
        /// it has run and carries its exception.
        /// </summary>
        Task ExecuteOnMainThreadAsync(Action action);
    }
}
