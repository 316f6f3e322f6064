/*
 * Reacts to a HasSubscribed event by passing the event's product id to the account service's
 * subscription tracking call.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Accounts.Subscription.Events;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.SubscriptionManagement
{
	public class HasSubscribedHandler : IEventHandler<HasSubscribed>
	{
        IAccountService AccountService;
		public HasSubscribedHandler(IAccountService AccountService)
		{
            this.AccountService = AccountService;
		}

		/// <summary>
		/// No authentication or id check happens here; the message is forwarded and the call
		/// awaited.
		/// </summary>
		public async Task Handle(HasSubscribed message)
		{
            await AccountService.SetAccountSubscriptionTracking(message.ProductId);
			
		}
	}
}
