/*
 * A bus command with no fields, so its type is its whole message.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.LastViews.Commands
{
    public class LoadRemoteLastReadings : BusCommand
    {
    }
}
