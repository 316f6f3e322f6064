/*
 * An event carrying a product id, a user id and a DateTime for when it happened.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Offlines.Events
{
    public class OfflineAdded : Event
    {
        public int ProductId { get; set; }

        public int UserId { get; set; }

        public System.DateTime Date { get; set; }
    }
}
