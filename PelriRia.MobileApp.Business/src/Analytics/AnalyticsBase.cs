/*
 * Base for analytics backends: subclasses supply the four senders, and Timing turns a disposable
 * scope into a SendTiming call.
 */
using System;
using System.Diagnostics;

namespace PelriRia.MobileApp.Business.Analytics
{
    public abstract class AnalyticsBase : IAnalyticService
    {       
        public abstract void SendEvent(string category, string name, string label, long value);
        public abstract void SendTiming(string category, string name, string label, long value);
        public abstract void SendView(string screenName);
        public abstract void SetUserId(string userId);

        /// <summary>
        /// Example: using (analytics.Timing("load", "book", null)) { ... } reports the milliseconds
        /// spent inside the block as the value.
        /// </summary>
        public virtual Timing Timing(string category, string name, string label)
        {
            return new Timing((t) => SendTiming(category, name, label, t));
        }
    }

    public class Timing : IDisposable
    {
        private Action<long> endCallback;
        private Stopwatch watch;

        public Timing(Action<long> endCallback)
        {
            this.endCallback = endCallback;
            this.watch = Stopwatch.StartNew();
        }

        /// <summary>
        /// Stops the watch started in the constructor and passes the elapsed whole milliseconds to
        /// the callback.
        /// </summary>
        public void Dispose()
        {
            watch.Stop();
            endCallback(watch.ElapsedMilliseconds);
        }
    }
}
