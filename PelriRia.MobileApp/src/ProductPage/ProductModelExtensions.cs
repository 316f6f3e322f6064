/*
 * Extension methods that return the ids of the given products found among favorites or offlines,
 * either by querying a repository or by filtering an in-memory list of list view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;

namespace PelriRia.MobileApp.ProductPage
{
    public static class ProductModelExtensions
    {

        public static List<int> GetProductsInFavorites(this IList<ProductModel> models,IFavoriteRepository favoriteStorage)
        {
            var ids = models.Select(m => m.Id).ToList();
            // Matches on the stored ProductId but returns the related Product's Id. Results follow
            // the repository's order, not the models' order.
            return favoriteStorage.Find(f => ids.Contains(f.ProductId)).Select(f => f.Product.Id).ToList();
        }

        public static List<int> GetProductsInFavorites(this IList<ProductModel> models, IList<Shared.ProductListViewModel> favorites)
        {
            var ids = models.Select(m => m.Id).ToList();

            // Each check scans the id list, so cost grows with the number of favorites times the
            // number of models.
            return favorites.Select(f=>f.Product.Id).Where(f=>ids.Contains(f)).ToList();
        }


        public static List<int> GetProductsInOfflines(this IList<ProductModel> models, IOfflineRepository offlineStorage)
        {
            var ids = models.Select(m => m.Id).ToList();
            return offlineStorage.Find(f => ids.Contains(f.ProductId)).Select(f => f.Product.Id).ToList();
        }


        public static List<int> GetProductsInOfflines(this IList<ProductModel> models, IList<Shared.ProductListViewModel> offlines)
        {
            var ids = models.Select(m => m.Id).ToList();
            return offlines.Select(f => f.Product.Id).Where(f=>ids.Contains(f)).ToList();
        }
    }
}
