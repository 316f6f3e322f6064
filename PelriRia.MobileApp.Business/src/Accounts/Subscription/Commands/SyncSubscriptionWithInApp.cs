/*
 * Bus command with no payload; handlers react to its type alone.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Accounts.Subscription.Commands
{
    public class SyncSubscriptionWithInApp : BusCommand
    {
    }
}
