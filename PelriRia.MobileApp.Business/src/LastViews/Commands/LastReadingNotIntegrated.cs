/*
 * LastViewRemoteService sends this when posting a view stat reports an error.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.LastViews.Commands
{
    public class LastReadingNotIntegrated : BusCommand
    {
        public int ProductId { get; set; }
    }
}
