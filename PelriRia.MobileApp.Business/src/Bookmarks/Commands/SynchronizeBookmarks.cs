/*
 * Bus command with no fields; sending it is the whole request.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Bookmarks.Commands
{
    public class SynchronizeBookmarks : BusCommand    
    {
    }
}
