// Stand-in for Xamarin.Essentials.MainThread: hands the action to the device's UI thread.
using System;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        // Set by the device host to post an action to its UI thread; until then the action runs at once.
        public static Action<Action> Dispatcher { get; set; }

        public static void BeginInvokeOnMainThread(Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null)
                action();
            else
                dispatcher(action);
        }
    }
}
