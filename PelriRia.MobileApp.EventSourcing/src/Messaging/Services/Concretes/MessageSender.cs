using PelriRia.MobileApp.EventSourcing.Persistence;

namespace PelriRia.MobileApp.EventSourcing.Messaging.Services.Concretes
{
    public class MessageSender : IMessageSender
    {
        private readonly IEventsStorageFactory storageFactory;

        public MessageSender(IEventsStorageFactory storageFactory)
        {
            this.storageFactory = storageFactory;
        }

        /// <summary>
        /// CommandsBus subscribes under the command's full type name.
        /// </summary>
        public void Send<T>(T command) where T : BusCommand
        {
            MessagingCenter.Send<object, T>(this, typeof(T).FullName, command);
        }

        /// <summary>
        /// The event goes into the queue the buses consume; "Start_" restarts a consumer loop that
        /// stopped on an empty queue.
        /// </summary>
        public void Publish<T>(T @event) where T : Event, new()
        {
            storageFactory.Build<T>().Enqueue(@event);
            MessagingCenter.Send<object, T>(this, "Start_" + typeof(T).FullName, @event);
        }
    }
}
