/*
 * Handles SyncSubscriptionWithInApp by running the in-app purchase service's synchronization, but
 * only for a signed-in account that is not yet marked as a subscriber. For anonymous users and
 * existing subscribers the command completes without doing anything.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Accounts.Subscription.Commands;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.SubscriptionManagement
{
    public class SyncSubscriptionWithInAppHandler : ICommandHandler<SyncSubscriptionWithInApp>
    {
        readonly IInAppPurchaseService inAppPurchaseService;
        readonly IAccountProvider accountProvider;
        public SyncSubscriptionWithInAppHandler(IInAppPurchaseService inAppPurchaseService
                                               ,IAccountProvider accountProvider)
        {
            this.inAppPurchaseService = inAppPurchaseService;
            this.accountProvider = accountProvider;
        }

        public async Task Handle(SyncSubscriptionWithInApp message)
        {
            // The && short-circuits, so CurrentAccount is read only when someone is signed in.
            if(accountProvider.IsAuthenticated && !accountProvider.CurrentAccount.IsSubscriber)
            {
                await inAppPurchaseService.Synchronize();
            }
        }
    }
}
