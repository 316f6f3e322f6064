/*
 * Tracking event holding the name of a page as one string.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class PageViewed : TrackingEvent
    {
        public string PageName { get; set; }
    }
}
