/*
 * Event whose only payload is a product id.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Accounts.Subscription.Events
{
    public class HasSubscribed : Event
    {
        public int ProductId { get; set; }
    }
}
