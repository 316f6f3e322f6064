/*
 * Removes one product from the last-readings list on the device. When the product is known and the
 * user is authenticated, it deletes the stored record, publishes RemovedFromLastReadings so the
 * remote service is informed, and takes the matching entry off the presenter's list. If either
 * check fails, the command does nothing.
 */
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.Business.LastViews.Events;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.LastReadings.ViewModel;

namespace PelriRia.MobileApp.LastReadings.Bus
{
    public class RemoveFromLocalLastReadingsHandler : ICommandHandler<RemoveFromLocalLastReadings>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly ILastReadingsPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;

        public RemoveFromLocalLastReadingsHandler(IModelDataGateway dataGateway, ILastReadingsPresenter presenter, IAccountProvider accountProvider,
            IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
        }

        public Task Handle(RemoveFromLocalLastReadings message)
        {
            var product = dataGateway.Products.GetProductModel(message.ProductId);
            if (product != null && accountProvider.IsAuthenticated)
            {
                // The store delete and the event happen whether or not the product is currently
                // displayed.
                dataGateway.LastReadings.Delete(message.ProductId);
                messageSender.Publish(new RemovedFromLastReadings { ProductId = message.ProductId });
                // Pairing each item with its index finds the first entry for the product so it can
                // be removed by position. Only that first entry is removed, and a product that is
                // not shown skips this step.
                var p = presenter.LastReadings.Select((e, i) => new
                {
                    Index = i,
                    Item = e
                })
                    .FirstOrDefault(i => i.Item.Product.Id == product.Id);
                if (p != null)
                    presenter.LastReadings.RemoveAt(p.Index);
            }

            return Task.CompletedTask;
        }
    }
}
