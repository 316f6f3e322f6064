/*
 * Event whose single payload is the Id of the bookmark concerned.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Bookmarks.Events
{
    public class BookmarkDeleted : Event
    {
        public int Id { get; set; }
    }
}
