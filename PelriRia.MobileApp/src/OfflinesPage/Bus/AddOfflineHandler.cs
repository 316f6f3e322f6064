/*
 * Handles two offline-list commands. Adding an offline saves the product through the data gateway
 * and publishes an OfflineAdded event for the current account. Loading local offlines keeps only
 * the signed-in account's stored offlines and turns them into list view models with bookmark
 * progress. It hands them to the presenter and then, unless it returned early, sends
 * LoadRemoteOfflines. That send happens immediately when nothing local was counted, and otherwise
 * after a configured delay on a background task.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Offlines.Commands;
using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.OfflinesPage.Bus
{
    public class AddOfflineHandler : ICommandHandler<AddOffline>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;

        public AddOfflineHandler(IModelDataGateway dataGateway, IAccountProvider accountProvider, IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
        }

        /// <summary>
        /// Runs synchronously and returns an already completed task. The event carries local
        /// DateTime.Now, not UTC.
        /// </summary>
        public Task Handle(AddOffline command)
        {
            Business.Logging.Logger.Log("Handle AddOffline");

            UserContext.Current.AddInfo("add offline",command.Product.Id);
            dataGateway.Products.Update(command.Product);
            messageSender.Publish(new OfflineAdded
            {
                Date = DateTime.Now,
                UserId = accountProvider.CurrentAccount.Id,
                ProductId = command.Product.Id
            });

            return Task.CompletedTask;
        }
    }


    public class LoadLocalOfflinesHandler : ICommandHandler<LoadLocalOfflines>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly ViewModel.IOfflineListPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;

        public LoadLocalOfflinesHandler(IModelDataGateway dataGateway,ViewModel.IOfflineListPresenter presenter,IAccountProvider accountProvider, IMessageSender messageSender)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
        }


        /// <summary>
        /// Does nothing when no presenter is injected or no account is signed in, so no remote load
        /// is requested either.
        /// </summary>
        public Task Handle(LoadLocalOfflines message)
        {
            if (presenter == null || !accountProvider.IsAuthenticated)
                return Task.CompletedTask;
            
            // Stays 0 if reading or filtering throws before the count is taken, which sends
            // control to the immediate remote load below.
            var nbOfflines = 0;

            try
            {
                var allOfflines = dataGateway.Offlines.All();

                var offlines = allOfflines.Where(f => f.UserId == accountProvider.CurrentAccount.Id).ToArray();

                nbOfflines = offlines.Length;

                // Items without an offline date sort as DateTime.MinValue, so they come last in
                // the descending order.
                var models = offlines.Select(f =>
                {
                    var progress = 0;

                    var bookmark = dataGateway.BookmarkRepository.GetAutoBookmark(f.Product.Id, f.UserId);

                    // Progress is truncated to an integer and then scaled to a fraction: a
                    // bookmark at 42.7 gives 42, stored as 0.42. With no auto bookmark the item
                    // gets 0.
                    if (bookmark != null)
                        progress = (int)bookmark.Progress;

                    return new ProductListViewModel
                    {
                        Product = f.Product,
                        IsInOffline = true,
                        Offlined = f.OfflinedDate,
                        Progress = (progress / 100d)
                    };
                }).OrderByDescending(i => i.Offlined ?? DateTime.MinValue).ToList();


                // An empty result leaves the presenter untouched.
                if (models.Count > 0)
                    presenter.AddOfflines(models);
            }
            catch (Exception e)
            {
                // Errors are reported and swallowed so the remote load below still runs.
                Business.Reporting.ErrorReportingUtility.Report(e);
            }

           

            if (nbOfflines == 0)
            {
                messageSender.Send(new LoadRemoteOfflines());
            }
            else
            {
                // Handle returns before this delay elapses, so the local list is shown first and
                // the remote load follows later.
                Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(Business.Helpers.Config.LoadRemoteOfflineDelay);
                    messageSender.Send(new LoadRemoteOfflines());

                });
            }

            return  Task.CompletedTask;
        }
    }
}
