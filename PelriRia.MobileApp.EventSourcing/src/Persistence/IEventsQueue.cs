/*
 * Queue of one event type: DequeueAsync hands out an event, then Commit or RollBack settles it by
 * a Guid.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.EventSourcing.Persistence
{
    public interface IEventsQueue<T> : IDisposable where T : Event, new()
    {
        TimeSpan RequeueDelay { get; set; }

        Task<T> DequeueAsync();

        void Enqueue(T @event);

        int GetQueueLength();

        void Commit(Guid id);

        void RollBack(Guid id);
    }
}
