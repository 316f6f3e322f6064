/*
 * Gives one in-memory queue per event type, created on first request and returned on later ones,
 * so producers and the bus share it.
 */
using System;
using System.Collections.Generic;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.EventSourcing.Persistence.Concretes
{
    public class EventsInMemoryStorageFactory : IEventsStorageFactory
    {
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public IEventsQueue<T> Build<T>(int maxRetries = 3) where T : Event, new()
        {
            var typeKey = typeof (T);
            // The dictionary itself is the lock, so concurrent first requests for a type create
            // only one queue.
            lock (instances)
            {
                if (instances.ContainsKey(typeKey))
                {
                    return (IEventsQueue<T>) instances[typeKey];
                }

                var storage = new InMemoryEventsQueue<T>();
                instances.Add(typeKey, storage);
                return storage;
            }
        }
    }
}
