/*
 * Has the same four bookmark fields as the My Readings variant; only the event type tells the two
 * apart.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class HasBookmarkedProductFromProductPage : TrackingEvent
    {
        public int BookmarkProductId { get; set; }
        public string BookmarkProductTitle { get; set; }
        public int? BookmarkRootThemeId { get; set; }
        public int? BookmarkProductThemeId { get; set; }
    }
}
