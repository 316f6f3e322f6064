/*
 * Fetches the account's offline list from the server and shows it newest first, with reading
 * progress from auto bookmarks. It then rewrites each entry locally under the current account,
 * keeping any local skip-auto-download flag. When the list ends up empty, it uses network
 * availability to tell "nothing saved" apart from "could not load", through presenter flags and
 * callbacks. Any exception shows the error state only if the list is empty, and is then reported.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Offlines;
using PelriRia.MobileApp.Business.Offlines.Commands;
using PelriRia.MobileApp.Business.Offlines.Services;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.OfflinesPage.Bus
{
    public class LoadRemoteOfflinesHandler: ICommandHandler<LoadRemoteOfflines>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IOfflineListPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IOfflineRemoteService offlineRemoteService;
        private readonly INetworkStatusService networkStatusService;
        public LoadRemoteOfflinesHandler(IModelDataGateway dataGateway, IOfflineListPresenter presenter, IAccountProvider accountProvider, IOfflineRemoteService offlineRemoteService, INetworkStatusService networkStatusService)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.offlineRemoteService = offlineRemoteService;
            this.networkStatusService = networkStatusService;
        }
        public async Task Handle(LoadRemoteOfflines message)
        {
            // Needs a presenter and a signed-in, non-guest account; otherwise nothing is fetched
            // or changed.
            if (presenter == null || ! accountProvider.IsAuthenticated || accountProvider.IsGuestUser)
                return;
            
            try
            {
                // Both state flags are cleared first so an earlier empty or error state does not
                // stay visible during the reload.
                presenter.HasNoOfflines = false;
                presenter.HasDownloadError = false;
                // Materialized once, because the entries are enumerated both for the view models
                // and for the local update loop.
                var offlines = (await offlineRemoteService.GetOfflinesAsync(accountProvider.CurrentAccount)).ToArray();                            

                var toAdd = offlines.Select(f =>
                {
                    int progress = 0;
                    var b = dataGateway.BookmarkRepository.GetAutoBookmark(f.Product.Id, f.UserId);
                    if (b != null)
                        progress = (int)b.Progress;
                    return new ProductListViewModel()
                    {
                        Product = f.Product,
                        IsInOffline = true,
                        Offlined = f.OfflinedDate,   
                        Progress = progress/100d
                    };
                }).OrderByDescending(i=> i.Offlined.HasValue ? i.Offlined.GetValueOrDefault() : DateTime.MinValue).ToList();

                presenter.AddOfflines(toAdd);

                foreach (var offline in offlines)
                {
                    offline.UserId = accountProvider.CurrentAccount.Id;
                    // The flag is kept if any local entry for this product has it set, whatever
                    // its user, since the search is not filtered by user.
                    offline.SkipAutoDownload = dataGateway.Offlines.Find(f => f.SkipAutoDownload && f.ProductId == offline.Product.Id).Any();
                    dataGateway.Offlines.Update(offline);
                }
                
                // The presenter's list is checked after AddOfflines, so rows it already held also
                // count as non-empty. With no rows, available network means the account truly has
                // none.
                if (!presenter.Offlines.Any() && await networkStatusService.IsNetworkAvailable())
                {
                    presenter.HasNoOfflines = true;
                    presenter.WhenNoOfflines?.Invoke();
                }
                else if (!presenter.Offlines.Any() && !await networkStatusService.IsNetworkAvailable())
                {
                    presenter.HasDownloadError = true;
                    presenter.OnDownloadError?.Invoke();
                }
            }
            catch (Exception e)
            {
                // The error state is shown only when nothing is displayed, so a list loaded
                // earlier stays visible after a failure.
                if (!presenter.Offlines.Any())
                {
                    presenter.HasDownloadError = true;
                    presenter.OnDownloadError?.Invoke();
                }
                
                ErrorReportingUtility.Report(e);
            }
        }
    }
}
