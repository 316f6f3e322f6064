/*
 * Fetches the signed-in account's favourites from the remote service, merges them into the
 * presenter newest first, writes them to the local store, and then sets the presenter's empty or
 * error state. Both flags are cleared up front, so each run decides them afresh from the
 * presenter's whole list, which may already hold locally loaded favourites.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Logging;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.FavoritesPage.ViewModel;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Favorites;
using PelriRia.MobileApp.Business.Favorites.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.FavoritesPage.Bus
{
    public class LoadRemoteFavoritesHandler : ICommandHandler<Business.Favorites.Commands.LoadRemoteFavorites>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IFavoriteListPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IFavoriteRemoteService favoriteRemoteService;
        private readonly INetworkStatusService networkStatusService;

        public LoadRemoteFavoritesHandler(IModelDataGateway dataGateway,
            IFavoriteListPresenter presenter,
            IAccountProvider accountProvider,
            IFavoriteRemoteService favoriteRemoteService,
            INetworkStatusService networkStatusService)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.favoriteRemoteService = favoriteRemoteService;
            this.networkStatusService = networkStatusService;
        }

        public async Task Handle(Business.Favorites.Commands.LoadRemoteFavorites message)
        {
            // IsGuestUser is checked here but not in LoadLocalFavoritesHandler, so guests still
            // see locally stored favourites but never trigger a remote fetch.
            if (presenter == null ||
                accountProvider.IsAuthenticated == false ||
                accountProvider.IsGuestUser)
                return;
         
            try
            {
                presenter.HasNoFavorites = false;
                presenter.HasDownloadError = false;

                // Materialised once because the result is walked twice: once for the view models
                // and once for the local store.
                var favorites = (await favoriteRemoteService
                        .GetFavoritesAsync(accountProvider.CurrentAccount))
                    .ToArray();
                
                var toAdd = favorites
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
                            Progress = progress / 100d
                        };
                    })
                    .OrderByDescending(i => i.Favorited ?? DateTime.MinValue)
                    .ToList();

                // AddFavorites keeps entries whose product id is already listed and adds only new
                // ones, so locally loaded items keep their date and progress.
                presenter.AddFavorites(toAdd);

                // fill local db
                foreach (var favorite in favorites)
                {
                    // Each remote favourite is stamped with the current account id, and its
                    // SkipAutoDownload flag is true if any stored favourite for that product, of
                    // any user, has it set, so the update keeps that choice.
                    favorite.UserId = accountProvider.CurrentAccount.Id;
                    favorite.SkipAutoDownload = dataGateway.Favorites.Find(f => f.SkipAutoDownload && f.ProductId == favorite.Product.Id).Any();
                    dataGateway.Favorites.Update(favorite);
                }

                // With an empty list the network state tells the two cases apart: online means the
                // account has no favourites, offline means the list could not be loaded. A
                // non-empty list sets neither flag.
                bool showNoFavorites = !presenter.Favorites.Any();

                if (showNoFavorites)
                    showNoFavorites = await networkStatusService.IsNetworkAvailable();
                
                if(showNoFavorites)
                {
                    presenter.HasNoFavorites = true;
                    presenter.WhenNoFavorites?.Invoke();
                }
                else
                {
                    var showError = !presenter.Favorites.Any();

                    if(showError)
                        showError = !(await networkStatusService.IsNetworkAvailable());
                    
                    if(showError)
                    {
                        presenter.HasDownloadError = true;
                        presenter.OnDownloadError?.Invoke();
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the error state is raised only when the list is empty, so favourites
                // already shown stay without the error flag; the exception is reported and not
                // rethrown.
                if (!presenter.Favorites.Any())
                {
                    presenter.HasDownloadError = true;
                    presenter.OnDownloadError?.Invoke();
                }

                ErrorReportingUtility.Report(ex);
            }
        }
    }
    
}
