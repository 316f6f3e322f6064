/*
 * Keeps events in a dictionary keyed by a message id assigned on Enqueue. DequeueAsync hands out
 * an entry and marks it in flight without removing it; Commit removes it, RollBack makes it
 * available again at once, and an entry left in flight longer than RequeueDelay is handed out
 * again. Nothing outlives the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.EventSourcing.Persistence.Concretes
{
    public class InMemoryEventsQueue<TEvent> : IEventsQueue<TEvent> where TEvent : Event, new()
    {
        private readonly Dictionary<Guid, TEvent> registry = new Dictionary<Guid, TEvent>();
        /// <summary>
        /// Static, so it is shared by all queues of the same TEvent type.
        /// </summary>
        private static readonly object Locker = new object();
        private TimeSpan requeueDelay = TimeSpan.FromSeconds(2);

        public TimeSpan RequeueDelay
        {
            get { return requeueDelay; }
            set { requeueDelay = value; }
        }

        public async Task<TEvent> DequeueAsync()
        {
            lock (Locker)
            {
                if (registry.Count <= 0)
                {
                    return null;
                }

                long now = DateTime.UtcNow.Ticks;
                // Picks the first entry in dictionary order that is not in flight or whose last
                // dequeue is older than RequeueDelay. Example with the 2 second default: an entry
                // dequeued 3 seconds ago and never committed is picked again.
                var pair = registry.FirstOrDefault(i => i.Value.LastDequeue < now - RequeueDelay.Ticks || !i.Value.Consumming);
                // Null here means every entry is in flight recently; the bus treats it like an
                // empty queue.
                if (pair.Value == null)
                {
                    return null;
                }

                pair.Value.LastDequeue = now;
                pair.Value.Consumming = true;
                return pair.Value;
            }
        }

        public void Dispose()
        {
        }

        public void Enqueue(TEvent @event)
        {
            @event.MessageId = Guid.NewGuid();

            lock (Locker)
            {
                registry.Add(@event.MessageId, @event);
            }
        }

        public int GetQueueLength()
        {
            lock (Locker)
            {
                return registry.Count;
            }
        }

        public void Commit(Guid id)
        {
            lock (Locker)
            {
                if (registry.ContainsKey(id))
                {
                    registry.Remove(id);
                }
            }
        }

        public void RollBack(Guid id)
        {
            lock (Locker)
            {
                if (registry.ContainsKey(id))
                {
                    // Clearing the flag makes the entry eligible on the very next dequeue.
                    registry[id].Consumming = false;
                }
            }
        }
    }
}
