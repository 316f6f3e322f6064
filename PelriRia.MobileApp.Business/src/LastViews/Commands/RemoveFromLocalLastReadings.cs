/*
 * A bus command carrying only the id of the product concerned.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.LastViews.Commands
{
    public class RemoveFromLocalLastReadings : BusCommand
    {
        public int ProductId { get; set; }
    }
}
