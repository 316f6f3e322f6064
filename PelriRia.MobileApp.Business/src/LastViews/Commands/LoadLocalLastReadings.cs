/*
 * A bus command with no data; only its type carries meaning.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.LastViews.Commands
{
    public class LoadLocalLastReadings : BusCommand
    {
    }
}
