/*
 * Serves product pages from a fixed in-memory list, looking up offline and favorite status once at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Offlines;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;

namespace PelriRia.MobileApp.ProductPage.Navigation
{
    public class DefaultProductNavigation : IProductPageNavigate
    {
        private IList<ProductModel> products;
        private readonly List<int> inOfflines;
        private readonly List<int> inFavorites;

        private int position;
        private int count = 0;

        public DefaultProductNavigation(IList<ProductModel> products,IOfflineRepository offlineStorage,IFavoriteRepository favoriteStorage)
        {
            this.products = products;
            // Count is fixed here; later changes to the passed list do not update it.
            count = products.Count;

            inOfflines = products.GetProductsInOfflines(offlineStorage);
            inFavorites =products.GetProductsInFavorites(favoriteStorage);
        }

        public IList<ProductModel> Products => products;

        public int Position => position;

        /// <summary>
        /// Completes synchronously. Position is updated before the lookup, so an out-of-range index
        /// still moves it, and ElementAt then throws ArgumentOutOfRangeException directly to the
        /// caller rather than through the task.
        /// </summary>
        public Task<ProductPageModel> GetPageModelAsync(int index)
        {
            this.position = index;

            var page = new ProductPageModel();
            var originalModel = products.ElementAt(index);
            page.Product = originalModel;
            page.IsInOffline = inOfflines.Contains(originalModel.Id);
            page.IsInFavorite = inFavorites.Contains(originalModel.Id);

            return Task.FromResult(page);
        }

        public int Count => count; 

    }

 
}
