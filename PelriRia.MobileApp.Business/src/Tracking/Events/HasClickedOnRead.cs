/*
 * Tracking event with a product id, a title, and nullable root and product theme ids, stamped when
 * it is created.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class HasClickedOnRead : TrackingEvent
    {
        public int ProductId { get; set; }

        public string ProductTitle { get; set; }

        public int? ProductRootThemeId { get; set; }

        public int? ProductThemeId { get; set; }
    }
}
