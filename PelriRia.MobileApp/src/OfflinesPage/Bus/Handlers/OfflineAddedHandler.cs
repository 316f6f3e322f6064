/*
 * Reacts to a product being marked for offline reading. It stores a local entry, shows the product
 * in the offline list with reading progress taken from the auto bookmark, and then, only for the
 * signed-in account, reports the change to the server when online. It also logs an analytics event
 * and publishes OfflineDownloadStarted, which starts the file download. An unknown product id
 * stops the handler before anything is written.
 */
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Essentials;

using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Offlines;
using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Offlines.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.OfflinesPage.ViewModel;
using PelriRia.MobileApp.Shared;

namespace PelriRia.MobileApp.OfflinesPage.Bus.Handlers
{
    public class OfflineAddedHandler : IEventHandler<OfflineAdded>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IOfflineListPresenter presenter;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;
        private readonly IOfflineRemoteService offlineRemoteService;
        private readonly IAnalyticService analyticService;
        public OfflineAddedHandler(IModelDataGateway dataGateway, IOfflineListPresenter presenter, IAccountProvider accountProvider, IMessageSender messageSender, IOfflineRemoteService offlineRemoteService, IAnalyticService analyticService)
        {
            this.dataGateway = dataGateway;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
            this.offlineRemoteService = offlineRemoteService;
            this.analyticService = analyticService;
        }

        public async Task Handle(OfflineAdded message)
        {
            // A product missing from the local store ends handling with no entry, no UI row and no
            // download.
            var product = dataGateway.Products.GetProductModel(message.ProductId);
            if (product == null)
                return;

            var offline = new OfflineModel()
            {
                UserId = message.UserId,
                OfflinedDate = message.Date,
                Product = product
            };
            
            // The insert is skipped if a local entry already has this product for this
            // user, so repeated events do not add duplicates.
            if (!dataGateway.Offlines.Find(f => f.ProductId == message.ProductId && f.UserId == message.UserId).Any())
                dataGateway.Offlines.Insert(offline);

            int progress = 0;
            // The bookmark is looked up for the current account, not for message.UserId. Its
            // progress is a percentage: 42.7 is cut to 42 and shown as 0.42.
            var auto = dataGateway.BookmarkRepository.GetAutoBookmark(message.ProductId, accountProvider.CurrentAccount.Id);
            if (auto != null)
                progress = (int)auto.Progress;
                    
            // The row is added to the presenter even when the insert above was skipped as a
            // duplicate, and even for another user.
            presenter.AddOfflines(new System.Collections.Generic.List<ProductListViewModel>()
            {                
                new ProductListViewModel()
                {
                    Offlined = offline.OfflinedDate,
                    IsInOffline = true,
                    Product = product,
                    Progress = progress / 100d
                }
            });

            // Events for other users stop here, after the local store and the list have been
            // updated.
            if (message.UserId != accountProvider.CurrentAccount.Id)
                return;
            
            // Without internet the server is not told, and nothing here queues the change for
            // later.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                await offlineRemoteService.PutOfflinesAsync(accountProvider.CurrentAccount, new[]
                {
                    new AddedToOfflineEvent()
                    {
                        ProductId = product.Id,
                        EventDate = message.Date,
                    }
                });
            
            analyticService.SendEvent("Product", "AddToOffline", product.Id.ToString(), 1);
            // An exception from PutOfflinesAsync propagates before this point, so neither the
            // analytics event nor the download event is sent.
            messageSender.Publish(new OfflineDownloadStarted()
            {
                ProductId = message.ProductId,
                UserId = message.UserId
            });
        }
    }
}
