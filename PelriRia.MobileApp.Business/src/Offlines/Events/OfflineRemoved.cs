/*
 * An event holding only a product id and a user id.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Offlines.Events
{
    public class OfflineRemoved : Event
    {
        public int ProductId { get; set; }

        public int UserId { get; set; }
    }
}
