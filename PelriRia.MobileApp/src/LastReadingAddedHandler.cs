/*
 * Handles a LastReadingAdded event by recording a view of the event's product on the remote
 * last-view service for the signed-in account, then optionally asking for the remote list to be
 * reloaded. Handle exits early when no one is signed in or when the event's user id is not the
 * current account's id, so only the current account's readings are pushed. The remote put is
 * awaited before the reload message goes out, so a reload is requested only after the put has
 * completed.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using PelriRia.MobileApp.Business;
using PelriRia.MobileApp.Infrastructure;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.Business.LastViews;
using PelriRia.MobileApp.Business.LastViews.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;

namespace PelriRia.MobileApp
{
    public class LastReadingAddedHandler : IEventHandler<LastReadingAdded>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly ILastReadingsPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly ILastViewRemoteService remoteService;
		private readonly IMessageSender messageSender;

        public LastReadingAddedHandler(IModelDataGateway dataGateway, ILastReadingsPresenter presenter, IAccountProvider accountProvider, ILastViewRemoteService remoteService, IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.remoteService = remoteService;
			this.messageSender = messageSender;
		}

        public async Task Handle(LastReadingAdded message)
        {
            if (!accountProvider.IsAuthenticated)
                return;

            var product = message.Product;
            if (message.UserId != accountProvider.CurrentAccount.Id)
                return;


			// The event date is the time of handling, in device local time, not a time carried by
			// the message.
			await remoteService.PutLastViewed(accountProvider.CurrentAccount, new  List<ViewEvent>() {
				new ViewEvent()
				{
					ProductId = message.Product.Id,
					EventDate = DateTime.Now
				}
			});
			// LoadRemoteLastReadings is sent without being awaited, so Handle can finish before
			// the reload runs.
			if (message.LoadRemote)
				messageSender.Send(new LoadRemoteLastReadings());
		}
    }
}
