/*
 * Keeps multicast delegates by string key so handlers can be attached, detached and invoked from
 * any thread. Add, Remove and Raise all read or edit the dictionary under a lock on it. RaiseOnUI
 * queues Raise on the main thread through the thread manager.
 */
using System;
using System.Collections.Generic;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.Business.Helpers
{
    public class EventSet : IEventSet
    {
        private IThreadManager threadManager;
        private readonly Dictionary<string, Delegate> events = new Dictionary<string, Delegate>();

        public EventSet(IThreadManager threadManager)
        {
            this.threadManager = threadManager;
        }

        public void Add(string key, Delegate handler)
        {
            lock (events)
            {
                events.TryGetValue(key, out var eventDelegate);
                // Combining with a missing, null entry yields just the handler, so the first Add
                // for a key needs no special case.
                events[key] = Delegate.Combine(eventDelegate, handler);
            }
        }

        public void Remove(string key, Delegate handler)
        {
            lock (events)
            {
                if (events.TryGetValue(key, out var eventDelegate))
                {
                    eventDelegate = Delegate.Remove(eventDelegate, handler);
                    // Removing the last handler leaves null, so the key is dropped instead of
                    // storing null.
                    if (eventDelegate != null)
                        events[key] = eventDelegate;
                    else
                        events.Remove(key);
                }
            }
        }

        public void RaiseOnUI(string key, object sender, EventArgs e)
        {
            threadManager.BeginInvokeOnMainThread(() => Raise(key, sender, e));
        }

        public void Raise(string key, object sender, EventArgs e)
        {
            try
            {
                Delegate eventDelegate;
                lock (events)
                    events.TryGetValue(key, out eventDelegate);
                // Delegates are immutable, so the copy read under the lock can be invoked outside
                // it. Handlers must accept (sender, e). Any exception, including one thrown by a
                // handler, is reported and swallowed, and it stops the later handlers in the list.
                if (eventDelegate != null)
                    eventDelegate.DynamicInvoke(sender, e);
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex, null, LogLevel.Error);
            }
        }
    }
}
