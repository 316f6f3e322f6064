/*
 * Empty tracking event; the type itself and its timestamp are the only data.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class HasClickedOnMoreInfo : TrackingEvent
    {
    }
}
