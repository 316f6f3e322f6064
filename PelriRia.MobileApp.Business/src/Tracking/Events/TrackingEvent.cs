/*
 * Base for tracking events; the constructor stamps local time using DateTime.Now, and the stamp
 * can still be set afterwards.
 */
using System;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class TrackingEvent : Event
    {
        public TrackingEvent()
        {
            this.Timestamp = DateTime.Now;
        }

        public DateTime Timestamp { get; set; }
    }
}
