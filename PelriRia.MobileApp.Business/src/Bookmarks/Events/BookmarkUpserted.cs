/*
 * Event carrying only an integer Id for the bookmark concerned.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Bookmarks.Events
{
    public class BookmarkUpserted : Event
    {
        public int Id { get; set; }
    }
}
