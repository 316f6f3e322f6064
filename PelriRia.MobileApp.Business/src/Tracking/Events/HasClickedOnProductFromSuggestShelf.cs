/*
 * Tracking event with a suggested product's id and title and two theme ids, which are nullable and
 * can stay unset.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class HasClickedOnProductFromSuggestShelf : TrackingEvent
    {
        public int SuggestShelfProductId { get; set; }
        public string SuggestShelfProductTitle { get; set; }
        public int? SuggestShelfProductRootThemeId { get; set; }
        public int? SuggestShelfProductThemeId { get; set; }
    }
}
