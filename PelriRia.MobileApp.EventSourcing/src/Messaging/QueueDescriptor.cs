using System;

namespace PelriRia.MobileApp.EventSourcing.Messaging
{
    /// <summary>
    /// The consumer loop of one event type: Handle starts it, Running says whether it goes on.
    /// </summary>
    internal class QueueDescriptor
    {
        public Action Handle { get; set; }

        public bool Running { get; set; }

        public Type Type { get; set; }
    }
}
