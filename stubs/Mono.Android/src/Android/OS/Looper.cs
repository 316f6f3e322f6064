// Stand-in for Android.OS.Looper and Handler: the one UI thread; posted actions run there in order.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();

        readonly LinkedList<(Handler handler, Action action)> queue = new LinkedList<(Handler, Action)>();
        Thread thread;
        bool busy;

        internal bool IsCurrentThread => Thread.CurrentThread == thread;

        internal void Enqueue(Handler handler, Action action)
        {
            lock (queue)
            {
                if (thread == null)
                {
                    thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                    thread.Start();
                }
                queue.AddLast((handler, action));
                Monitor.PulseAll(queue);
            }
        }

        internal void Remove(Handler handler, Action action)
        {
            lock (queue)
            {
                for (var node = queue.First; node != null;)
                {
                    var next = node.Next;
                    if (node.Value.handler == handler && node.Value.action == action)
                        queue.Remove(node);
                    node = next;
                }
            }
        }

        /// <summary>Waits until nothing is queued or running on the UI thread; false on timeout (at once on the UI thread itself).</summary>
        internal bool WaitIdle(int timeoutMs)
        {
            if (IsCurrentThread)
                return false;
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (queue)
            {
                while (queue.Count > 0 || busy)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(queue, left))
                        return false;
                }
            }
            return true;
        }

        void Loop()
        {
            // As in Xamarin.Android, awaits started on the UI thread resume on it.
            SynchronizationContext.SetSynchronizationContext(new UiContext(this));
            while (true)
            {
                Action action;
                lock (queue)
                {
                    busy = false;
                    while (queue.Count == 0)
                    {
                        Monitor.PulseAll(queue);
                        Monitor.Wait(queue);
                    }
                    action = queue.First.Value.action;
                    queue.RemoveFirst();
                    busy = true;
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    App.AndroidHost.ReportUncaught(e);
                }
            }
        }
    }

    sealed class UiContext : SynchronizationContext
    {
        readonly Looper looper;

        public UiContext(Looper looper) { this.looper = looper; }

        public override void Post(SendOrPostCallback d, object state) => looper.Enqueue(null, () => d(state));

        public override void Send(SendOrPostCallback d, object state) => App.AndroidHost.RunOnUiThread(() => d(state));

        public override SynchronizationContext CreateCopy() => this;
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        /// <summary>Only the UI thread has a looper here, so a plain Handler posts to it.</summary>
        public Handler() : this(Looper.MainLooper) { }

        public Handler(Looper looper) { this.looper = looper; }

        public bool Post(Action action)
        {
            looper.Enqueue(this, action);
            return true;
        }

        public void RemoveCallbacks(Action action) => looper.Remove(this, action);
    }
}
