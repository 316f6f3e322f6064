/*
 * Tracking event with the deleted product's id and title, plus nullable root and product theme
 * ids, all prefixed Delete.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class HasDeleteEbookFromMyReadingsPage : TrackingEvent
    {
        public int DeleteProductId { get; set; }
        public string DeleteProductTitle { get; set; }
        public int? DeleteProductRootThemeId { get; set; }
        public int? DeleteProductThemeId { get; set; }
    }
}
