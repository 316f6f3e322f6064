/*
 * Undoes an offline entry. It deletes the local record, removes the matching row from the offline
 * list and marks the list empty once the last row is gone. It then tells the server for the
 * signed-in non-guest account, logs analytics, deletes the downloaded file and removes the
 * password held in secure storage for that product.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Offlines;
using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Offlines.Services;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.OfflinesPage.ViewModel;

namespace PelriRia.MobileApp.OfflinesPage.Bus.Handlers
{
    public class OfflineRemovedHandler: IEventHandler<OfflineRemoved>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IOfflineListPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IOfflineRemoteService offlineRemoteService;
        private readonly IProductFileService productFileService;
        private readonly IAnalyticService analyticService;
        public OfflineRemovedHandler(IModelDataGateway dataGateway, IOfflineListPresenter presenter, IAccountProvider accountProvider, IOfflineRemoteService offlineRemoteService, IProductFileService productFileService, IAnalyticService analyticService)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.offlineRemoteService = offlineRemoteService;
            this.productFileService = productFileService;
            this.analyticService = analyticService;
        }
        public async Task Handle(OfflineRemoved message)
        {
            // The local record is deleted before the presenter check, so it goes even when no
            // presenter exists.
            dataGateway.Offlines.Delete(message.UserId, message.ProductId);
            
            // Without a presenter the handler stops here, so the remote update, file deletion and
            // password removal run only when a presenter is present.
            if (presenter == null)
                return;
            
            // Each row is paired with its index so the first row for the product can be removed by
            // position. Only that first match is removed.
            var toRemove = presenter.Offlines.Select((f, i) => new {Index = i, Item = f}).FirstOrDefault(e => e.Item.Product.Id == message.ProductId);
            if(toRemove!= null)
                presenter.Offlines.RemoveAt(toRemove.Index);
            
            // An empty list switches the page to its empty state and clears IsInitialized.
            if (presenter.Offlines.Count == 0)
            {
                presenter.HasNoOfflines = true;
                presenter.IsInitialized = false;
            }

            // Only the current, non-guest account is reported. The event carries the local time of
            // removal, not a time from the message.
            if (message.UserId == accountProvider.CurrentAccount.Id && !accountProvider.IsGuestUser)
            {
                await offlineRemoteService.PutOfflinesAsync(accountProvider.CurrentAccount, new[]
                {
                    new RemovedFromOfflineEvent()
                    {
                        ProductId = message.ProductId,
                        EventDate = DateTime.Now
                    }
                });
            }
            
            analyticService.SendEvent("Product", "RemoveFromOffline", message.ProductId.ToString(), 1);
            productFileService.Delete(message.ProductId);
            // The key joins a fixed prefix with the id, so product 42 uses "ProductPassword42".
            SecureStorage.Remove($"ProductPassword{message.ProductId}");

        }
    }
}
