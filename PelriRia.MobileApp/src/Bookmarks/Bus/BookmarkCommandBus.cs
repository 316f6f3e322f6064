/*
 * Command bus that routes every SynchronizeBookmarks command to SynchronizeBookmarkHandler,
 * registered once in the constructor; unlike the event buses it takes no storage factory.
 */
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;

namespace PelriRia.MobileApp.Bookmarks.Bus
{
    public class BookmarkCommandBus : CommandsBus
    {
        public BookmarkCommandBus(IMonitor monitor, IContainer container) : base(monitor, container)
        {
            Handle<Business.Bookmarks.Commands.SynchronizeBookmarks, SynchronizeBookmarkHandler>();
        }
    }
}
