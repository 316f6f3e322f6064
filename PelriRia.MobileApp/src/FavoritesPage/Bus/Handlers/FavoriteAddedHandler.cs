/*
 * Consumes FavoriteAdded: it loads the product, stores a favourite for the event's user unless one
 * already exists, shows it in the list with its reading progress, and, for the signed-in account
 * only, sends the addition to the remote favourites service and records an analytics event. The
 * steps run in that order, so the local store and the list are updated even when the remote call
 * fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Favorites;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Business.Favorites.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.FavoritesPage.Bus.Handlers
{
    public class FavoriteAddedHandler : IEventHandler<FavoriteAdded>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IFavoriteListPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;
        private readonly IFavoriteRemoteService favoriteRemoteService;
        private readonly IAnalyticService analyticService;

        public FavoriteAddedHandler(IModelDataGateway dataGateway,
            IFavoriteListPresenter presenter,
            IAccountProvider accountProvider,
            IMessageSender messageSender,
            IFavoriteRemoteService favoriteRemoteService,
            IAnalyticService analyticService)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
            this.favoriteRemoteService = favoriteRemoteService;
            this.analyticService = analyticService;
        }
        
        public async Task Handle(FavoriteAdded message)
        {
            // A product id with no local model ends the handling with nothing stored, shown or
            // sent.
            ProductModel product = dataGateway.Products.GetProductModel(message.ProductId);
            if(product == null)
                return;

            // The favourite takes its date from the event rather than the clock, so the list shows
            // when the user added it, not when the event was handled.
            var fav = new FavoriteModel()
            {
                UserId = message.UserId, FavoritedDate = message.Date, Product = product
            };

            // This checks the product id and the user, so only an existing favourite for this
            // product from the same account blocks the insert.
            if (!dataGateway.Favorites.Find(f => f.ProductId == message.ProductId && f.UserId == message.UserId).Any())
                dataGateway.Favorites.Insert(fav);

            double progress = 0;
            // Progress comes from the automatic bookmark of the current account, not of
            // message.UserId; a stored Progress of 45 becomes 0.45, and no bookmark leaves 0.
            BookmarkModel bookmark = dataGateway.BookmarkRepository.GetAutoBookmark(message.ProductId, accountProvider.CurrentAccount.Id);
            if (bookmark != null)
                progress = (double)bookmark.Progress / 100;

            // The view model is built from fav even when the insert above was skipped;
            // AddFavorites then drops it if that product id is already listed.
            presenter.AddFavorites(new List<ProductListViewModel>()
            {
                new ProductListViewModel()
                {
                    Favorited = fav.FavoritedDate,
                    IsInFavorite = true,
                    Product = product,
                    Progress = progress
                }
            });
            
            // add to remote when it is the current user
            if(message.UserId != accountProvider.CurrentAccount.Id)
                return;
            
            // The remote call is awaited before the analytics event, so an exception here leaves
            // the analytics event unsent and propagates out of Handle.
            await favoriteRemoteService.PutFavoritesAsync(accountProvider.CurrentAccount, new []
            {
                new AddedToFavoriteEvent()
                {
                    ProductId =  product.Id,
                    EventDate = message.Date
                }
            });
            analyticService.SendEvent("Product", "AddToFavorite", product.Id.ToString());
        }
    }
}
