/*
 * Reports to the remote last-viewed service that a product has left the current account's list.
 * Each RemovedFromLastReadings event becomes a one-item RemoveViewEvent batch, which is sent with
 * PutLastViewed.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.LastViews;
using PelriRia.MobileApp.Business.LastViews.Events;
using PelriRia.MobileApp.Business.LastViews.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.LastReadings.Bus.Handlers
{
    public class RemovedFromLastReadingsHandler : IEventHandler<RemovedFromLastReadings>
    {
        private readonly IAccountProvider accountProvider;
        private readonly ILastViewRemoteService remoteService;

        public RemovedFromLastReadingsHandler(IAccountProvider accountProvider,
            ILastViewRemoteService remoteService)
        {
            this.accountProvider = accountProvider;
            this.remoteService = remoteService;
        }

        public async Task Handle(RemovedFromLastReadings message)
        {
            // No error is caught here, so a failing PutLastViewed call faults the task this method
            // returns.
            await remoteService.PutLastViewed(accountProvider.CurrentAccount,
                    new RemoveViewEvent[]
                    {
                        new RemoveViewEvent
                        {
                            // The event carries the device's local time when it is handled, not
                            // the moment the item was removed.
                            EventDate = DateTime.Now,
                            ProductId = message.ProductId
                        }
                    });
        }
    }
}
