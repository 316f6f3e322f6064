/*
 * An Event subclass whose only payload is the affected product id.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.LastViews.Events
{
    public class RemovedFromLastReadings : Event
    {
        public int ProductId { get; set; }
    }
}
