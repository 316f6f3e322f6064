/*
 * Tracking event holding the search text as a single string.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class HasEnterRequestFromSearchEngine : TrackingEvent
    {
        public string SearchRequest { get; set; }
    }
}
