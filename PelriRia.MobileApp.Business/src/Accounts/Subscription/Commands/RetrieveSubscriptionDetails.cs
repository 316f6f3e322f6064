/*
 * Empty bus command; its type alone is the message it carries.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Accounts.Subscription.Commands
{
    public class RetrieveSubscriptionDetails : BusCommand
    {
    }
}
