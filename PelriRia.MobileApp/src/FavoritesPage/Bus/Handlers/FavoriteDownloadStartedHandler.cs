/*
 * Reacts to FavoriteDownloadStarted by requesting a rights refresh for the product and then
 * downloading either its extract or its full file. The choice comes from MustReadExtract, given
 * the rights provider, the current account id and the product model. Both download paths share one
 * rule: nothing starts while IsDownloading reports a download for that product id or when the
 * needed file is already on the device.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.Business.Rights.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using System;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;

namespace PelriRia.MobileApp.FavoritesPage.Bus.Handlers
{
    public class FavoriteDownloadStartedHandler : IEventHandler<FavoriteDownloadStarted>
    {
        private readonly IModelDataGateway dataGateway;
        private readonly IProductRightsProvider rightsProvider;
        private readonly IAccountProvider accountProvider;
        private readonly IMessageSender messageSender;
        private readonly IProductFileService productFileService;
        /// <summary>
        /// Supplies MustReadExtract, the rule that picks between the extract and the full download.
        /// </summary>
        private readonly IProductExtensions productExtentions;

        public FavoriteDownloadStartedHandler(IModelDataGateway dataGateway, 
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

        public async Task Handle(FavoriteDownloadStarted message)
        {
            // get product
            ProductModel productModel = dataGateway.Products.GetProductModel(message.ProductId);
            // Unknown product ids stop here, before any rights refresh is sent.
            if (productModel == null)
                return;

            // start rights refresh
            messageSender.Send(new RefreshRights
            {
                ProductsIds = new[] { message.ProductId }
            });

            // Only one of the two files is fetched per event; a product already stored in full
            // still gets its extract downloaded when MustReadExtract is true.
            if (productExtentions.MustReadExtract(rightsProvider, accountProvider.CurrentAccount.Id, productModel))
                // download extract when preconditions are met
                await DownloadExtract(message, productModel);
            else
                // download product
                await DownloadProduct(message, productModel);
        }

        /// <summary>
        /// Both skip cases return without error, so repeated events for a product that is
        /// downloading or already has its extract do nothing.
        /// </summary>
        private async Task DownloadExtract(FavoriteDownloadStarted message, ProductModel productModel)
        {
            // don't download when already downloading
            if (productFileService.IsDownloading(message.ProductId))
                return;

            // don't download when extract is already there
            if (productFileService.IsExtractFileAvailableInLocal(message.ProductId))
                return;

            // download extract
            await productFileService.DownloadExtractAsync(productModel);
        }

        /// <summary>
        /// Same guards as DownloadExtract, but checking for and fetching the full product file
        /// through DownloadProductAsync.
        /// </summary>
        private async Task DownloadProduct(FavoriteDownloadStarted message, ProductModel productModel)
        {
            // don't download when already downloading
            if (productFileService.IsDownloading(message.ProductId))
                return;

            // don't download when product is already there
            if (productFileService.IsProductFileAvailableInLocal(message.ProductId))
                return;

            // download product
            await productFileService.DownloadProductAsync(productModel);
        }
    }
}
