/*
 * Handles a FavoriteRemoved event by deleting the favorite locally, updating the favorites
 * presenter, telling the server when the current non-guest account is the owner, sending an
 * analytics event and deleting the product's files, in that order. The local delete always runs
 * first; with no presenter injected the handler returns right after it and skips every later step.
 * Nothing is caught, so an exception from any step stops the rest and reaches the caller.
 */
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Favorites;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Business.Favorites.Services;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

namespace PelriRia.MobileApp.FavoritesPage.Bus.Handlers
{
    public class FavoriteRemovedHandler : IEventHandler<FavoriteRemoved>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IFavoriteListPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IFavoriteRemoteService favoriteRemoteService;
        private readonly IProductFileService productFileService;
        private readonly IAnalyticService analyticService;

        public FavoriteRemovedHandler(IModelDataGateway dataGateway, IFavoriteListPresenter presenter,
                                      IAccountProvider accountProvider, IFavoriteRemoteService favoriteRemoteService,
                                      IProductFileService productFileService, IAnalyticService analyticService)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.favoriteRemoteService = favoriteRemoteService;
            this.productFileService = productFileService;
            this.analyticService = analyticService;
        }

        public async Task Handle(FavoriteRemoved message)
        {
            dataGateway.Favorites.Delete(message.UserId, message.ProductId);

            if (presenter == null) return;

            // Pairs each item with its index so RemoveAt can take it out of the list; only the
            // first item for the product is removed.
            var element =
                presenter.Favorites.Select((f, i) => new {Index = i, Item = f})
                         .FirstOrDefault(e => e.Item.Product.Id == message.ProductId);

            if (element != null) presenter.Favorites.RemoveAt(element.Index);

            // An emptied list switches the page to its no-favorites state and clears
            // IsInitialized.
            if (presenter.Favorites.Count == 0)
            {
                presenter.HasNoFavorites = true;
                presenter.IsInitialized = false;
            }

            // A removal for another user id, or for a guest, stays local and is not sent to the
            // server.
            if (message.UserId == accountProvider.CurrentAccount.Id && !accountProvider.IsGuestUser)
            {
                // The removal is sent as a single RemovedFromFavoriteEvent stamped with the local
                // now.
                await
                    favoriteRemoteService.PutFavoritesAsync(accountProvider.CurrentAccount,
                                                            new[]
                                                                {
                                                                    new RemovedFromFavoriteEvent
                                                                        {
                                                                            ProductId = message.ProductId,
                                                                            EventDate = System.DateTime.Now
                                                                        }
                                                                });
            }

            // Analytics and file deletion run whether or not the server was told.
            analyticService.SendEvent("Product", "RemoveFromFavorite", message.ProductId.ToString());

            productFileService.Delete(message.ProductId);
        }
    }
}
