/*
 * Base for queued events; internal members hold queue bookkeeping, and Name is the runtime type's
 * full name.
 */
using System;

namespace PelriRia.MobileApp.EventSourcing.Messaging
{
    public abstract class Event
    {       
        internal Guid MessageId { get; set; }
        internal long LastDequeue { get; set; }
        internal bool Consumming { get; set; }

        public string Name => GetType().FullName;

        protected Event()
        {

        }
    }
}
