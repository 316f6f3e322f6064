using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.EventSourcing.Persistence
{
    /// <summary>
    /// Gives the queue of an event type, the same one for every caller.
    /// </summary>
    public interface IEventsStorageFactory
    {
        IEventsQueue<T> Build<T>(int maxRetries = 3) where T : Event, new();
    }
}
