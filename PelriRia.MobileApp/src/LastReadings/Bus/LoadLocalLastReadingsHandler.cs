/*
 * Fills the last-readings list from local storage and then asks for the remote list. It takes at
 * most ten stored readings of the current account and skips products already shown. It attaches
 * progress from each product's auto bookmark and adds the rest to the presenter newest first. It
 * then sends LoadRemoteLastReadings, at once when nothing was read locally or after a configured
 * delay otherwise.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.LastReadings.ViewModel;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.LastReadings.Bus
{
    public class LoadLocalLastReadingsHandler : ICommandHandler<LoadLocalLastReadings>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly ILastReadingsPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;

        public LoadLocalLastReadingsHandler(IModelDataGateway dataGateway, ILastReadingsPresenter presenter, IAccountProvider accountProvider, IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
        }

        public Task Handle(LoadLocalLastReadings message)
        {
            // Without a presenter or a signed-in user, nothing is loaded and no remote load is
            // requested.
            if (presenter == null || !accountProvider.IsAuthenticated) return Task.CompletedTask;

            var count = 0;
            try
            {
                var models = dataGateway.LastReadings.GetUserLastReadings(accountProvider.CurrentAccount.Id);
                // Only the first ten records, in the order the gateway returns them, are used.
                var modelsSample = models.Take(10).ToList();

                var pids = presenter.LastReadings.Select(f => f.Product.Id).ToList();
                // The projection is lazy: the bookmark lookups run when the ToList below
                // materialises it, still inside the try.
                var items = modelsSample.Where(f => !pids.Contains(f.Product.Id)).Select(f =>
                    {
                        var progress = 0;
                        var bookmark = dataGateway.BookmarkRepository.GetAutoBookmark(f.Product.Id, f.UserId);
                        if (bookmark != null)
                            progress = (int) bookmark.Progress;
                        return new ProductListViewModel { Product = f.Product, Progress = progress / 100d, LastSeen = f.ViewDate, IsInFavorite = f.IsInFavorite};
                    });
                
                var query = items.OrderByDescending(i => i.LastSeen).ToList();
                if (query.Count > 0)
                    presenter.AddLastReadings(query);
                // The count includes sampled records that were already shown, so any non-empty
                // sample delays the remote load even if nothing new was added.
                count = modelsSample.Count;
            }
            catch (Exception e)
            {
                // A failure is reported and leaves count at 0, which triggers an immediate remote
                // load.
                ErrorReportingUtility.Report(e);
            }

            if (count > 0)
            {
                // The delayed send runs on a task that is not awaited, so Handle returns before
                // the remote load is requested.
                Task.Factory.StartNew(async () => {
                    await Task.Delay(Config.LoadRemoteLastViewsDelay);
                    messageSender.Send(new LoadRemoteLastReadings());
                });
            }
            else
                messageSender.Send(new LoadRemoteLastReadings());
            return Task.CompletedTask;
        }
    }
}
