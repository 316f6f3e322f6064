/*
 * Mirror of the See All event with the same four product fields, distinguished only by its type.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class HasClickedOnSeeLessFromProductPage : TrackingEvent
    {
        public int ProductId { get; set; }

        public string ProductTitle { get; set; }

        public int? ProductRootThemeId { get; set; }

        public int? ProductThemeId { get; set; }
    }
}
