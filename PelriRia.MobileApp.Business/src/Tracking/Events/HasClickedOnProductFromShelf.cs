/*
 * Tracking event holding a shelf name and a product id from that shelf.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class HasClickedOnProductFromShelf : TrackingEvent
    {
        public string ShelfName { get; set; }

        public int ShelfProductId { get; set; }
    }
}
