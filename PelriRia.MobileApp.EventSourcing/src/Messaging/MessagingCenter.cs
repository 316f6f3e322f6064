/*
 * Keeps every subscription in one static dictionary that is locked on itself: Subscribe appends to
 * the list of its key, and Send copies that list under the lock, then calls the callbacks outside
 * the lock in subscription order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelriRia.MobileApp.EventSourcing.Messaging
{
    /// <summary>
    /// The buses' message hub: a message reaches the callbacks subscribed under its name for the
    /// same sender and argument types.
    /// </summary>
    public static class MessagingCenter
    {
        /// <summary>
        /// Keyed by message name, sender type and argument type; a list allows repeats, so
        /// subscribing twice gives two calls.
        /// </summary>
        private static readonly Dictionary<(string, Type, Type), List<(object Subscriber, Delegate Callback)>> subscriptions =
            new Dictionary<(string, Type, Type), List<(object, Delegate)>>();

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback)
        {
            var key = (message, typeof(TSender), typeof(TArgs));
            lock (subscriptions)
            {
                if (!subscriptions.TryGetValue(key, out var callbacks))
                    subscriptions[key] = callbacks = new List<(object, Delegate)>();
                callbacks.Add((subscriber, callback));
            }
        }

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args)
        {
            List<(object Subscriber, Delegate Callback)> callbacks;
            lock (subscriptions)
            {
                // With no subscriber for the key, the message is dropped silently.
                if (!subscriptions.TryGetValue((message, typeof(TSender), typeof(TArgs)), out var found))
                    return;
                // Callbacks may subscribe while this runs because they work on a copy; an
                // exception in one callback skips the rest.
                callbacks = found.ToList();
            }

            foreach (var subscription in callbacks)
                ((Action<TSender, TArgs>)subscription.Callback)(sender, args);
        }
    }
}
