/*
 * Persists events of one type as JSON rows in a SQLite database. Each DequeueAsync first purges
 * rows dequeued maxRetries times, then picks the oldest eligible row, preferring rows already
 * tried over new ones, bumps its Retries and LastDequeue, and returns it deserialized. Commit
 * deletes the row by message id; an uncommitted row becomes eligible again once RequeueDelay has
 * passed since its last dequeue.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SQLite.Net.Interop;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.EventSourcing.Persistence.Concretes
{
    public class SqliteEventsQueue<TEvent> : IEventsQueue<TEvent> where TEvent : Event, new()
    {
        /// <summary>
        /// Static, so queues for the same TEvent share it; it guards every storage access below.
        /// </summary>
        private static readonly object Locker = new object();
        private readonly int maxRetries;
        private readonly SqliteEventsStorage storage;
        private TimeSpan requeueDelay = TimeSpan.FromSeconds(20);

        internal SqliteEventsQueue(ISQLitePlatform sqlitePlatform, string databasePath, int maxRetries)
        {
            this.maxRetries = maxRetries;
            storage = new SqliteEventsStorage(sqlitePlatform, databasePath);
        }

        public TimeSpan RequeueDelay
        {
            get { return requeueDelay; }
            set { requeueDelay = value; }
        }

        public void Dispose()
        {
            lock (Locker)
            {
                storage.Dispose();
            }
        }

        public async Task<TEvent> DequeueAsync()
        {
            lock (Locker)
            {
                // Delete too many retries events
                var endedEvents = storage.Query().Where(e => e.Retries >= maxRetries);
                // Example with maxRetries 3: a row dequeued three times without a commit has
                // Retries 3 and is removed here.
                foreach (var endedEvent in endedEvents)
                {
                    storage.Delete(endedEvent);
                }
            }

            long now = DateTime.UtcNow.Ticks;

            EventEntity entity = GetNextEventEntity(now);

            if (entity != null)
            {
                try
                {
                    TEvent @event = DeserializeEvent(entity);
                    return @event;
                }
                catch
                {
                    // A row that cannot be deserialized is deleted and null returned, which the
                    // bus reads as an empty queue.
                    Delete(entity);
                }
            }
            return null;
        }

        private static TEvent DeserializeEvent(EventEntity entity)
        {
            // Json.NET writes only public members by default, so the internal MessageId and
            // LastDequeue are restored from the row.
            TEvent @event = JsonConvert.DeserializeObject<TEvent>(entity.JsonContent);
                      
            @event.MessageId = entity.MessageId;
            @event.LastDequeue = entity.LastDequeue;
            return @event;
        }

        public int GetQueueLength()
        {
            lock (Locker)
            {
                return storage.Query().Count();
            }
        }

        public void Commit(Guid id)
        {
            EventEntity entity;
            lock (Locker)
            {
                // An id with no row, such as one already committed or purged, is ignored.
                entity = storage.Query().FirstOrDefault(e => e.MessageId == id);
            }

            if (entity != null)
            {
                Delete(entity);
            }
        }

        public void RollBack(Guid id)
        {
        }

        private EventEntity GetNextEventEntity(long now)
        {
            EventEntity entity;
            lock (Locker)
            {
                entity = GetNextEventToRetry(now);

                if (entity == null)
                    entity = GetNextNeverPlayedEvent(now);

                // Fallback taking any eligible row by Id regardless of Retries.
                if (entity == null)
                    entity = storage.Query().Where(e => e.LastDequeue < (now - RequeueDelay.Ticks)).OrderBy(e => e.Id).FirstOrDefault();

                if (entity == null)
                    return null;

                // Retries counts dequeues, not failures, and the new LastDequeue hides the row for
                // RequeueDelay, 20 seconds by default.
                entity.Retries++;
                entity.LastDequeue = now;
                storage.UpdateOrInsert(entity);
            }
            return entity;
        }

        private EventEntity GetNextEventToRetry(long now)
        {
            return storage.Query().Where(e => e.LastDequeue < (now - RequeueDelay.Ticks) && e.Retries > 0).OrderBy(e => e.Id).FirstOrDefault();
        }

        private EventEntity GetNextNeverPlayedEvent(long now)
        {
            // New rows have LastDequeue 0, so they are eligible at once.
            return storage.Query().Where(e => e.LastDequeue < (now - RequeueDelay.Ticks) && e.Retries == 0).OrderBy(e => e.Id).FirstOrDefault();
        }

        private void Update(EventEntity entity)
        {
            lock (Locker)
            {
                storage.UpdateOrInsert(entity);
            }
        }

        private void Delete(EventEntity entity)
        {
            lock (Locker)
            {
                storage.Delete(entity);
            }
        }

        public void Enqueue(TEvent @event)
        {
            lock (Locker)
            {
                // The new id goes to the caller's event and to the row's MessageId column, which
                // Commit searches.
                @event.MessageId = Guid.NewGuid();
                string jsonContent = JsonConvert.SerializeObject(@event);

                storage.Insert(new EventEntity
                {
                    JsonContent = jsonContent,
                    DateTime = DateTime.UtcNow,
                    MessageId = @event.MessageId,

                });
            }
        }
    }
}
