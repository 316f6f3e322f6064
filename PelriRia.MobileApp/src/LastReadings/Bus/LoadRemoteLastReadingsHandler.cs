/*
 * Merges the account's remote last-viewed list into the on-screen list and the local store. Handle
 * fetches the remote records and stores each one under the current user. It appends products not
 * yet shown, with their auto-bookmark progress, and republishes LastReadingAdded for stored
 * records not marked integrated. It then drops shown, integrated items that the remote list no
 * longer holds, and sets the presenter's empty or error state from the list and the network
 * status. Any exception is reported and becomes a download error only if nothing is shown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.LastViews;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.Business.LastViews.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.LastReadings.Bus
{
    public class LoadRemoteLastReadingsHandler : ICommandHandler<LoadRemoteLastReadings>
    {
        private readonly INetworkStatusService networkStatusService;
        private readonly ILastReadingsPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly ILastViewRemoteService remoteService;
        private readonly IMessageSender messageSender;
        private readonly ILastReadingRepository lastReadingRepository;
        private readonly IBookmarkRepository bookmarkRepository;

        public LoadRemoteLastReadingsHandler(ILastReadingsPresenter presenter, IAccountProvider accountProvider, ILastViewRemoteService remoteService,
            IMessageSender messageSender, ILastReadingRepository lastReadingRepository, IBookmarkRepository bookmarkRepository, INetworkStatusService networkStatusService)
        {
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.remoteService = remoteService;
            this.messageSender = messageSender;
            this.lastReadingRepository = lastReadingRepository;
            this.networkStatusService = networkStatusService;
            this.bookmarkRepository = bookmarkRepository;
        }

        public async Task Handle(LoadRemoteLastReadings message)
        {
            // Without a presenter, or for guests and signed-out users, nothing happens, not even a
            // flag reset.
            if (presenter == null
                || !accountProvider.IsAuthenticated
                || accountProvider.IsGuestUser)
            {
                return;
            }

            try
            {
                // Both flags are cleared before the remote call, so an earlier empty or error
                // state does not stay visible during the load.
                presenter.HasNoReadings = false;
                presenter.HasDownloadError = false;
                var models = (await remoteService.GetLastViewedAsync(accountProvider.CurrentAccount)).ToArray();
                foreach (var model in models)
                {
                    // UserId is set before Update so the stored record belongs to this account;
                    // the auto-bookmark lookup below uses the same UserId.
                    model.UserId = accountProvider.CurrentAccount.Id;
                    lastReadingRepository.Update(model);
                }

                // Products already shown keep their existing view models; only remote products
                // missing from the presenter get new ones.
                var pids = presenter.LastReadings.Select(f => f.Product.Id).ToList();
                var toAdd = models.Where(f => !pids.Contains(f.Product.Id)).
                    Select(f =>
                    {
                        double progress = 0;
                        var progressEntity = bookmarkRepository.GetAutoBookmark(f.Product.Id, f.UserId);
                        if (progressEntity != null)
                            progress = (int) progressEntity.Progress;
                        return new ProductListViewModel
                        {
                            Product = f.Product,
                            Progress = progress/100,
                            LastSeen = f.ViewDate
                        };
                    })
                    .OrderByDescending(i => i.LastSeen)
                    .ToList();

                var allReadings = presenter.LastReadings.Concat(toAdd).ToList();
                var ids = allReadings.Select(a => a.Product.Id).ToArray();
                var entities = lastReadingRepository.FindById(ids).ToList();

                // The inner join keeps only items that have a stored record, so an item without
                // one is neither republished nor treated as integrated.
                var integrations = allReadings.Join(entities, p => p.Product.Id, e => e.Product.Id,
                    (p, e) => new
                    {
                        p,
                        e.Integrated,
                        e.ViewDate
                    }).ToList();

                // Records flagged not integrated are published again as LastReadingAdded, with
                // their stored view date and LoadRemote false.
                var toReintegrate = integrations.Where(i => !i.Integrated).ToList();
                foreach (var i in toReintegrate)
                {
                    messageSender.Publish(new LastReadingAdded
                    {
                        Date = i.ViewDate,
                        UserId = accountProvider.CurrentAccount.Id,
                        Product = i.p.Product,
                        LoadRemote = false
                    });
                }

                // Only items that were already shown and whose stored record is integrated can be
                // removed below; new and unintegrated items always stay.
                var integrated = presenter.LastReadings.Join(integrations, local => local.Product.Id,
                            integration => integration.p.Product.Id,
                            (local, integration) => new { local, integration })
                    .Where(a => a.integration.Integrated).Select(a => a.local.Product.Id).ToList();

                var remotePids = models.Select(f => f.Product.Id).ToList();
                // Example: shown integrated ids {1,2,3} and remote ids {2,3,4} give removedRemotly
                // {1}.
                var removedRemotly = integrated.Except(remotePids).ToList();

                var toSee = allReadings.Where(p => !removedRemotly.Contains(p.Product.Id)).
                    OrderByDescending(i => i.LastSeen).ToList();

                // All surviving items, old and new, are passed in newest-first order; the shown
                // items removed on another device are taken off the list.
                if (toSee.Count > 0)
                    presenter.AddLastReadings(toSee);
                // The list to remove is fully built before the call, so the presenter's collection
                // is not enumerated while it changes.
                presenter.RemoveLastReadings(presenter.LastReadings.Where(p => removedRemotly.Contains(p.Product.Id)).ToList());

                // Remotely removed products are also deleted from the local store, keeping it in
                // line with the remote list.
                foreach (var id in removedRemotly)
                    lastReadingRepository.Delete(id);

                // An empty list with network access means the account has no readings. An empty
                // list without network access is shown as a download error. A non-empty list sets
                // neither flag.
                if (!presenter.LastReadings.Any() && await networkStatusService.IsNetworkAvailable())
                {
                    presenter.HasNoReadings = true;
                    presenter.WhenNoReadings?.Invoke();
                }
                else
                {
                    if (!presenter.LastReadings.Any() && !await networkStatusService.IsNetworkAvailable())
                    {
                        presenter.HasDownloadError = true;
                        presenter.OnDownloadError?.Invoke();
                    }

                }
            }
            catch (Exception ex)
            {
                // The error state appears only when nothing is displayed, so readings already on
                // screen stay visible after a failure.
                ErrorReportingUtility.Report(ex);

                if (!presenter.LastReadings.Any())
                {
                    presenter.HasDownloadError = true;
                    presenter.OnDownloadError?.Invoke();
                }
            }
        }

    }
}
