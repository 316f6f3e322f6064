/*
 * Handles the AddFavorite command synchronously: it records the action, writes the command's
 * product model through the data gateway, then publishes a FavoriteAdded event stamped with the
 * current account and the local time. The favourite itself is not stored here; FavoritesEventsBus
 * routes FavoriteAdded to FavoriteAddedHandler, which inserts it and updates the list.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Favorites.Commands;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Business.Logging;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

namespace PelriRia.MobileApp.FavoritesPage.Bus
{
    public class AddFavoriteHandler : ICommandHandler<AddFavorite>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;

        public AddFavoriteHandler(IModelDataGateway dataGateway, IAccountProvider accountProvider, IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
        }

        public Task Handle(AddFavorite command)
        {
            Logger.Log("Handle AddFavorite");
            UserContext.Current.AddInfo("add favorite", command.Product.Id);
            
            // The product is saved before the event is published so that FavoriteAddedHandler,
            // which returns early when GetProductModel finds nothing, can load it by id.
            dataGateway.Products.Update(command.Product);
            
            messageSender.Publish(new FavoriteAdded()
            {
                Date = DateTime.Now,
                UserId = accountProvider.CurrentAccount.Id,
                ProductId = command.Product.Id
            });

            return Task.CompletedTask;
        }
    }
}
