/*
 * Pages through a product list larger than what is held in memory, keeping a contiguous window of
 * products from lowerIndex up to HigherIndex out of totalCount. GetPageModelAsync records the
 * position, waits for a running load when the index falls outside the window, and starts a
 * background load when the index nears an edge. Loaders call loadFunc(start, count) and, under the
 * sync lock, extend the product window and the offline and favorite id lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Offlines;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;

namespace PelriRia.MobileApp.ProductPage.Navigation
{
    public class ActionProductNavigation : IProductPageNavigate
    {
        /// <summary>
        /// Page size for each forward load, and the maximum for each backward one.
        /// </summary>
        private const int Take = 20;
        /// <summary>
        /// How close, in items, the requested index may come to a window edge before the adjacent
        /// page is fetched.
        /// </summary>
        private const int LoadTreshold = 3;



        private readonly List<ProductModel> products = new List<ProductModel>();
       
        private readonly int totalCount;
        private readonly Func<int, int, Task<IEnumerable<ProductModel>>> loadFunc;

        private Task loadNextTask;
        private Task loadPreviousTask;
        /// <summary>
        /// Absolute index of products[0]; LoadPreviousList moves it down as pages are prepended.
        /// </summary>
        private int lowerIndex = 0;

        private readonly List<int> inOfflines;
        private readonly List<int> inFavorites;

        private readonly IOfflineRepository offlineStorage;
        private readonly IFavoriteRepository favoriteStorage;

        private readonly object sync = new object();
        

        private int position;

        public ActionProductNavigation(int totalCount,IEnumerable<ProductModel> currentList,Func<int,int, Task<IEnumerable<ProductModel>>> loadFunc, IOfflineRepository offlineStorage,IFavoriteRepository favoriteStorage,  int lowerIndex = 0)
        {
            
            this.totalCount = totalCount;
            products.AddRange(currentList);
            this.loadFunc = loadFunc;
            this.offlineStorage = offlineStorage;
            this.favoriteStorage = favoriteStorage;
            this.lowerIndex = lowerIndex;

            inOfflines = products.GetProductsInOfflines(offlineStorage);
            inFavorites = products.GetProductsInFavorites(favoriteStorage);

        }

        /// <summary>
        /// Exclusive end of the loaded window, read under the lock because background loads change
        /// the list.
        /// </summary>
        private int HigherIndex
        {
            get
            {
                lock (sync)
                    return lowerIndex + products.Count;
            }
        }

        private async Task LoadNextList()
        {
            var higherIndex = HigherIndex;
            // Fetches Take items starting just past the window: with lowerIndex 0 and 20 loaded,
            // it requests items 20 to 39.
            var newItems = (await loadFunc(higherIndex, Take)).ToList();

            lock (sync)
            {
                this.inOfflines.AddRange(newItems.GetProductsInOfflines(offlineStorage));
                inFavorites.AddRange(newItems.GetProductsInFavorites(favoriteStorage));

                products.AddRange(newItems);
            }
        }

        private async Task LoadPreviousList()
        {
            // Clamped at zero, so near the start the page is shorter: with lowerIndex 5 it
            // requests items 0 to 4.
            var beginAt = Math.Max(lowerIndex - Take, 0);
            var newProducts = (await loadFunc(beginAt, lowerIndex - beginAt)).ToList();

            lock (sync)
            {
                products.InsertRange(0, newProducts);
                lowerIndex = beginAt;

                inOfflines.AddRange(newProducts.GetProductsInOfflines(offlineStorage));
                inFavorites.AddRange( newProducts.GetProductsInFavorites(favoriteStorage));
            }
        }

        public async Task<ProductPageModel> GetPageModelAsync(int index)
        {
            this.position = index;

            var higherIndex = HigherIndex;

            if (index >= higherIndex && loadNextTask != null && !loadNextTask.IsCompleted)
                await loadNextTask;
            
            if (index < lowerIndex && loadPreviousTask != null && !loadPreviousTask.IsCompleted)
                await loadPreviousTask;

            // Example: with items 0 to 19 loaded and more available, index 17 satisfies 17 + 3 >=
            // 20 and starts the next load. Only one forward load runs at a time, and the backward
            // check runs only when no forward load is due.
            if (index + LoadTreshold >= higherIndex && higherIndex < totalCount)
            {
                if (loadNextTask == null || loadNextTask.IsCompleted)
                    loadNextTask = Task.Run(async () => { await LoadNextList(); });
            }
            else
            {
                if (index - LoadTreshold < lowerIndex && lowerIndex > 0)
                {
                    if (loadPreviousTask == null || loadPreviousTask.IsCompleted)
                        loadPreviousTask = Task.Run(async () => { await LoadPreviousList(); });
                    // An index before the window must wait, since the item to show is not loaded
                    // yet.
                    if (index < lowerIndex)
                        await loadPreviousTask;
                }
            }

            var page = new ProductPageModel();
            lock (sync)
            {
                // When the index is past the loaded items, the last loaded product is shown
                // instead.
                var originalModel = products.Count > index - lowerIndex ? products[index - lowerIndex] : products.Last();
                page.Product = originalModel;

                page.IsInFavorite = inFavorites.Contains(originalModel.Id);
                page.IsInOffline = inOfflines.Contains(originalModel.Id);
            }

            return page;
        }

        public int Count => totalCount;

        public int Position => position;

        /// <summary>
        /// Returns the live list the loads modify, not a copy.
        /// </summary>
        public IList<ProductModel> Products => products;
    }
}
