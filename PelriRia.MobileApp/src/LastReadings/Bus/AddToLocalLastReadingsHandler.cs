/*
 * Records that the signed-in user opened a product. It stores the product and a last-reading
 * record locally, and adds the product to the presenter's list if it is not already shown. It then
 * publishes a LastReadingAdded event so the reading can be passed on. All work is synchronous, and
 * the handler returns an already completed task.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.LastViews;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.LastReadings.Bus
{
    public class AddToLocalLastReadingsHandler : ICommandHandler<AddToLocalLastReadings>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly ILastReadingsPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;

        public AddToLocalLastReadingsHandler(IModelDataGateway dataGateway, ILastReadingsPresenter presenter, IAccountProvider accountProvider, IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
        }

        public Task Handle(AddToLocalLastReadings message)
        {
            // An unauthenticated call changes nothing: there is no local write, no list change and
            // no event.
            if (!accountProvider.IsAuthenticated) return Task.CompletedTask;

            var product = message.Product;
            dataGateway.Products.Update(product);
            // The stored record takes its UserId from the message, while the event published below
            // takes it from the current account.
            dataGateway.LastReadings.Update(new LastViewModel
            {
                Product = product,
                ViewDate = DateTime.Now,
                UserId = message.UserId,
                Integrated = true
            });

            // AddLastReadings drops duplicates as well, so skipping the call here also skips its
            // list reset and its IsInitialized update.
            if (presenter.LastReadings.All(i => i.Product.Id != product.Id))
                presenter.AddLastReadings(new System.Collections.Generic.List<ProductListViewModel>
                {
                    new ProductListViewModel {Product = product, LastSeen = DateTime.Now}
                });
            
            // LastReadingsEventBus subscribes LastReadingAddedHandler to this event type behind a
            // network-availability filter.
            messageSender.Publish(new LastReadingAdded()
            {
                Date = DateTime.Now,
                UserId = accountProvider.CurrentAccount.Id,
                Product = product,
                LoadRemote = true
            });
            
            return Task.CompletedTask;
        }
    }
}
