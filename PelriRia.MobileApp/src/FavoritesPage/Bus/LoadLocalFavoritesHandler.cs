/*
 * Shows the signed-in user's favourites from local storage, newest first, and then requests
 * LoadRemoteFavorites. The remote load is sent at once when nothing local was found, and after
 * Config.LoadRemoteFavoriteDelay otherwise, so a populated list appears first and the remote
 * results are merged into it later through the presenter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Favorites;
using PelriRia.MobileApp.Business.Favorites.Commands;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.FavoritesPage.Bus
{
    public class LoadLocalFavoritesHandler : ICommandHandler<LoadLocalFavorites>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IFavoriteListPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;

        public LoadLocalFavoritesHandler(IModelDataGateway dataGateway,
            IFavoriteListPresenter presenter,
            IAccountProvider accountProvider,
            IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
        }

        public async Task Handle(LoadLocalFavorites message)
        {
            // With no presenter or no authenticated account nothing is shown and no remote load is
            // requested.
            if (presenter == null || accountProvider.IsAuthenticated == false)
                return;

            int length = 0;
            try
            {
                var all = dataGateway.Favorites.All();
                var favoriteModels = all.Where((f) => f.UserId == accountProvider.CurrentAccount.Id).ToArray();
                // length is recorded before the view models are built; if reading storage throws
                // before this point it stays 0 and the remote load is sent immediately.
                length = favoriteModels.Length;
                var toAdd = favoriteModels
                    .Select(f =>
                    {
                        int progress = 0;
                        BookmarkModel bookmark = dataGateway.BookmarkRepository.GetAutoBookmark(f.Product.Id, f.UserId);
                        if (bookmark != null)
                            progress = (int)bookmark.Progress;

                        return new ProductListViewModel()
                        {
                            Product = f.Product,
                            IsInFavorite = true,
                            Favorited = f.FavoritedDate,
                            Progress = progress/ 100d
                        };
                    })
                    .OrderByDescending(i => i.Favorited ?? DateTime.MinValue)
                    .ToList();

                if(toAdd.Count > 0)
                    presenter.AddFavorites(toAdd);
            }
            catch (Exception ex)
            {
                // Errors are reported but not rethrown, so the remote load below is still
                // requested.
                ErrorReportingUtility.Report(ex);
            }
            
            if(length == 0)
                messageSender.Send(new LoadRemoteFavorites());
            else
            {
                // The delayed send runs on a started task that Handle does not await, so Handle
                // returns before the remote load is requested.
                Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(Config.LoadRemoteFavoriteDelay);
                    messageSender.Send(new LoadRemoteFavorites());
                });
            }
        }
    }
}
