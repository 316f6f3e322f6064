/*
 * Refreshes the current account's subscription state from the subscription manager. Handle awaits
 * two queries in turn, the subscriber flag and then the additional-right details, and applies both
 * to CurrentAccount on the main thread.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Accounts.Subscription;
using PelriRia.MobileApp.Business.Accounts.Subscription.Events;
using PelriRia.MobileApp.Business.Accounts.Subscription.Commands;
using PelriRia.MobileApp.Business.Helpers;

namespace PelriRia.MobileApp.SubscriptionManagement
{
	public class RetrieveSubscriptionDetailsHandler : ICommandHandler<RetrieveSubscriptionDetails>
	{
		readonly ISubscriptionManager subscriptionManager;
		readonly IAccountProvider accountProvider;
		readonly IThreadManager threadManager;

		public RetrieveSubscriptionDetailsHandler(ISubscriptionManager subscriptionManager, IAccountProvider accountProvider, IThreadManager threadManager)
		{
			this.threadManager = threadManager;
			this.subscriptionManager = subscriptionManager;
			this.accountProvider = accountProvider;
		}

		public async Task Handle(RetrieveSubscriptionDetails message)
		{
			var isSubscriber = await subscriptionManager.IsCurrentAccountSubscriber();
            var additionnalRights = await subscriptionManager.GetCurrentAccountAdditionnalRight();
            
			// The main-thread work is posted, not awaited, so Handle's task can complete before
			// the account is updated; CurrentAccount is read when the lambda runs, not when it is
			// posted.
			threadManager.BeginInvokeOnMainThread(() =>
			{
				// Enable or DisableSubscription is called only when the fetched flag differs from
				// the account's, so an unchanged state triggers neither.
				if (isSubscriber != accountProvider.CurrentAccount.IsSubscriber)
				{
					if (isSubscriber)
						accountProvider.CurrentAccount.EnableSubscription();
					else
						accountProvider.CurrentAccount.DisableSubscription();
				}
                // Unlike the subscriber flag, the additional-right fields are overwritten on every
                // run.
                accountProvider.CurrentAccount.AdditionnalRightRequired = additionnalRights.HasAdditionnalRightRequired;
                accountProvider.CurrentAccount.AdditionnalRightExpiration = additionnalRights.ExpireDate;
			});
		}
	}
}
