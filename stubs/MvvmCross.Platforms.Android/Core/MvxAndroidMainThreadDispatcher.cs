// Replacement of MvvmCross's Android main thread dispatcher: the device's UI thread (the main looper).
using System;
using Android.App;
using Android.OS;
using MvvmCross.Base;

namespace MvvmCross.Platforms.Android.Core
{
    internal sealed class MvxAndroidMainThreadDispatcher : MvxMainThreadAsyncDispatcher
    {
        internal static bool IsUiThread => AndroidHost.IsUiThread;

        public override bool IsOnMainThread => IsUiThread;

        public override bool RequestMainThreadAction(Action action) => new Handler(Looper.MainLooper).Post(action);
    }
}
