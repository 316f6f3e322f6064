/*
 * Talks to the remote favorites endpoint. GetFavoritesAsync downloads the favorites, sends a
 * SaveRights command carrying each product's right level, and then maps the items to
 * FavoriteModel. PutFavoritesAsync replays the add and remove events it is given as individual
 * remote calls. The service keeps no state beyond the injected request, account and messaging
 * objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Favorites;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.Rest.MobileApp;
using PelriRia.Rest;

namespace PelriRia.MobileApp.Business.Favorites.Services.Concretes
{
    public class FavoriteRemoteService : IFavoriteRemoteService
    {
        private readonly IAccountProvider accountProvider;
        private readonly ILibraryRequest libraryRequest;
        private readonly IMobileAppRequest mobileAppRequest;
        private readonly IMessageSender messageSender;

        public FavoriteRemoteService(IAccountProvider accountProvider, ILibraryRequest libraryRequest, IMobileAppRequest mobileAppRequest, IMessageSender messageSender)
        {
            this.accountProvider = accountProvider;
            this.libraryRequest = libraryRequest;
            this.mobileAppRequest = mobileAppRequest;
            this.messageSender = messageSender;
        }

        public async Task<IEnumerable<FavoriteModel>> GetFavoritesAsync(CurrentAccountModel account)
        {
            var favorites = (await mobileAppRequest.GetFavoritesAsync()).ToList();
            // An error with messages or a 404 yields an empty list and no rights command. An error
            // with neither falls through and uses whatever the call returned.
            if(mobileAppRequest.Error != null)
                if(mobileAppRequest.Error.Messages.Any() || mobileAppRequest.Error.StatusCode == 404)
                    return Enumerable.Empty<FavoriteModel>();
            
            // Rights are stamped with the provider's current account id, while the returned models
            // take the id of the account argument.
            int userId = accountProvider.CurrentAccount.Id;
            List<ProductRightsModel> rightsModels = favorites.Select(f => new ProductRightsModel
            {
                UserId = userId,
                Level = f.Product.Right,
                ProductId = f.Product.Id
            }).ToList();
            messageSender.Send(new SaveRights {RightsModels = rightsModels});
            // The result is a lazy projection, so product conversion runs again each time it is
            // enumerated.
            return favorites.Select(f => new FavoriteModel
            {
                FavoritedDate = f.FavoritedDate,
                Product = f.Product.ToBusinessProductModel(),
                UserId = account.Id
            });
        }

        public async Task PutFavoritesAsync(CurrentAccountModel account, IEnumerable<FavoriteEvent> events)
        {

            // Events are sent one at a time in the given order, each awaited before the next;
            // event types other than add and remove are ignored.
            foreach (var @event in events)
            {
                if (@event is AddedToFavoriteEvent added)
                {
                    await mobileAppRequest.AddFavoritesAsync(added.ProductId);
                }
                else if (@event is RemovedFromFavoriteEvent removed)
                {
                    await mobileAppRequest.DeleteFavoritesAsync(removed.ProductId);
                }
            }
        }
    }
}
