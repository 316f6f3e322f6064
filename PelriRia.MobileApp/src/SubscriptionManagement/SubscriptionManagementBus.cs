/*
 * Command bus for subscription commands; its constructor maps RetrieveSubscriptionDetails and
 * SyncSubscriptionWithInApp to their handlers and passes the monitor and container to CommandsBus.
 */
using PelriRia.MobileApp.Business.Accounts.Subscription.Commands;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;

namespace PelriRia.MobileApp.SubscriptionManagement
{
	public class SubscriptionManagementBus : CommandsBus
	{
		public SubscriptionManagementBus(IMonitor monitor, IContainer container) : base(monitor, container)
		{
			Handle<RetrieveSubscriptionDetails, RetrieveSubscriptionDetailsHandler>();
            Handle<SyncSubscriptionWithInApp, SyncSubscriptionWithInAppHandler>();
        }
    }
}
