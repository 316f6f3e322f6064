// Replacement of MvvmCross IMvxMainThreadDispatcher: the platform's main (UI) thread.
using System;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadDispatcher
    {
        bool IsOnMainThread { get; }

        /// <summary>Queues the action to run on the main thread.</summary>
        bool RequestMainThreadAction(Action action);
    }
}
