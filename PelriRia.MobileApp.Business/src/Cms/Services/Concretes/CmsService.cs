/*
 * Loads the home page and paged shelf contents from IMobileAppRequest in the UI language chosen at
 * construction. It converts the REST models into business models. As a side effect, it sends a
 * SaveRights message with the current account's right level for every product it received. Both
 * public methods therefore need accountProvider.CurrentAccount to be set, and the rights message
 * goes out before the content is returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.Rest.MobileApp;

namespace PelriRia.MobileApp.Business.Cms.Services.Concretes
{
    public class CmsService : ICmsService
    {
        /// <summary>
        /// A new list is built on every access; it names the only values CurrentLang can take.
        /// </summary>
        private List<string> possibleLangs
        {
            get { return new List<string>() {"fr", "en"}; }
        }

        readonly IAccountProvider accountProvider;
        readonly IMobileAppRequest mobileAppRequest;
        readonly IMessageSender messageSender;
        private string CurrentLang;

        public CmsService(IAccountProvider accountProvider, IMobileAppRequest mobileAppRequest, IMessageSender messageSender)
        {
        
            this.accountProvider = accountProvider;
            this.mobileAppRequest = mobileAppRequest;
            this.messageSender = messageSender;

            

            // Fixed once per instance: a UI culture of fr keeps "fr", while de or any other
            // language falls back to "en". Later culture changes are not seen.
            CurrentLang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (!possibleLangs.Contains(CurrentLang))
            {
                CurrentLang = "en";
            }
            
        }

        public async Task<HomePageContentModel> GetHomePageContentModelAsync()
        {
            var content = string.Empty;
            Rest.MobileApp.Models.HomeContentModel restModel;
            // A failed request reaches the caller either as NetworkOnHotspotException or rethrown
            // unchanged with its stack trace.
            try
            {
                restModel = await mobileAppRequest.GetHomeAsync(CurrentLang);
            }
            catch
            {
                if (HotspotDetectionHelper.IsHotspotPageContent(content))
                    throw new NetworkOnHotspotException();
                throw;
            }

            // Each ConvertModels call resolves to the overload that matches its REST list type.
            // ToList materialises every collection before it is wrapped.
            var model = new HomePageContentModel
            {
                Editorials = new ObservableCollection<EditorialModel>(ConvertModels(restModel.Editorials).ToList()),
                ImagePushs = new ObservableCollection<ImagePushContentModel>(ConvertModels(restModel.ImagePushs).ToList()),
                ShelfPushs = new ObservableCollection<ShelfPushContentModel>(restModel.ShelfPushs.Select(c => new ShelfPushContentModel
                {
                    Id = c.Id,
                    Title = c.Title,
                    Products = ModelConverts.ToBusinessProductModels(c.Products).ToList(),
                    TotalCount = c.TotalCount,
                    Order = c.Order,
                    SelectionUrl = c.SelectionUrl
                }).ToList()),
            };

            var userId = accountProvider.CurrentAccount.Id;

            // One rights entry is made per product occurrence, so a product shown on two shelves
            // produces two entries.
            var rightsModels = restModel.ShelfPushs.SelectMany(s => s.Products)
                .Select(p => new ProductRightsModel
                {
                    UserId = userId,
                    Level = p.Right,
                    ProductId = p.Id
                }).ToList();

            SaveAll(rightsModels);

            return model;
        }

        /// <summary>
        /// Rights are not written here; they travel as a SaveRights command through IMessageSender.
        /// </summary>
        void SaveAll(List<ProductRightsModel> rightsModels)
        {
            messageSender.Send(new SaveRights { RightsModels = rightsModels });
        }

        /// <summary>
        /// Deferred projection; callers materialise it with ToList.
        /// </summary>
        IEnumerable<ImagePushContentModel> ConvertModels(List<Rest.MobileApp.Models.ImagePushContentModel> imagePushs)
        {
            return imagePushs.Select(e => new ImagePushContentModel()
            {
                Title = e.Title,
                ImageUrl = e.ImageUrl,
                SelectionPageName = e.SelectionPageName,
            });
        }

        IEnumerable<EditorialModel> ConvertModels(List<Rest.MobileApp.Models.EditorialModel> editorials)
        {
            return editorials.Select(e => new EditorialModel()
            {
                Order = e.Order,
                BackgroundImage = e.BackgroundImage,
                FirstImage = e.FirstImage,
                FirstLink = e.FirstLink,
                SecondImage = e.SecondImage,
                SecondLink = e.SecondLink,
                TypeId = e.TypeId
            });
        }
        /// <summary>
        /// skip and take page through the shelf's products and pass unchanged to the request. Only
        /// the returned page's rights are sent, so fetching items 20 to 39 records rights for at
        /// most those 20 products.
        /// </summary>
        public async Task<IEnumerable<ProductModel>> GetProductsForShelfAsync(Guid id, int skip, int take)
        {
            var shelf = (await mobileAppRequest.GetShelf(id, skip, take, CurrentLang)).ToList();
            var userId = accountProvider.CurrentAccount.Id;

            var rightsModels = shelf.Select(p => new ProductRightsModel
            {
                UserId = userId,
                Level = p.Right,
                ProductId = p.Id
            }).ToList();

            SaveAll(rightsModels);

            return ModelConverts.ToBusinessProductModels(shelf);
        }
    }
}
