namespace PelriRia.MobileApp.EventSourcing.Messaging.Services
{
    public interface IMessageSender
    {
        /// <summary>Hands the command to the bus that handles its type.</summary>
        void Send<T>(T command) where T : BusCommand;

        /// <summary>Queues the event durably and wakes the consumers of its type.</summary>
        void Publish<T>(T @event) where T : Event, new();
    }
}
