/*
 * Ensures the full product file is present for offline reading. It asks for the product's rights
 * to be refreshed, then downloads the file unless a download is already running or the file is
 * already stored locally. Products missing from the local store are ignored.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

namespace PelriRia.MobileApp.OfflinesPage.Bus.Handlers
{
    public class OfflineDownloadStartedHandler : IEventHandler<OfflineDownloadStarted>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IProductRightsProvider rightsProvider;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;
        private readonly IProductFileService productFileService;
        private readonly IProductExtensions productExtentions;
        public OfflineDownloadStartedHandler(IModelDataGateway dataGateway,
            IProductRightsProvider rightsProvider,
            IAccountProvider accountProvider,
            IMessageSender messageSender,
            IProductFileService productFileService,
            IProductExtensions productExtentions)
        {
            this.dataGateway = dataGateway;
            this.rightsProvider = rightsProvider;
            this.accountProvider = accountProvider;
            this.messageSender = messageSender;
            this.productFileService = productFileService;
            this.productExtentions = productExtentions;
        }

        public async Task Handle(OfflineDownloadStarted message)
        {
            
            var product = dataGateway.Products.GetProductModel(message.ProductId);
            if (product == null)
                return;

            

            // The rights refresh is dispatched as a command for a one-element id list before the
            // download is started.
            messageSender.Send(new RefreshRights()
            {
                ProductsIds = new[] { message.ProductId }
            });
            
            // Only the full product file is fetched here; the extract path is not used by Handle.
            await DownloadProduct(message, product);

        }

        /// <summary>
        /// Uses the same two guards as DownloadProduct, but checks for and fetches the extract
        /// file.
        /// </summary>
        private async Task DownloadExtract(OfflineDownloadStarted message, ProductModel product)
        {
            // The in-progress check is keyed by product id. It keeps a repeated event from
            // starting a second parallel download of the same product.
            if (productFileService.IsDownloading(message.ProductId))
                return;
            if (productFileService.IsExtractFileAvailableInLocal(message.ProductId))
                return;

            await productFileService.DownloadExtractAsync(product);
        }
        private async Task DownloadProduct(OfflineDownloadStarted message, ProductModel product)
        {
            if (productFileService.IsDownloading(message.ProductId))
                return;
            // A file that is already present locally is not downloaded again.
            if (productFileService.IsProductFileAvailableInLocal(message.ProductId))
                return;

            await productFileService.DownloadProductAsync(product);
        }
    }
}
