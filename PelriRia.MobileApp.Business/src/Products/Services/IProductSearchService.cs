/*
 * Searches products by quick-search text combined with filters on ids, theme, category, tags,
 * offer types and adult content, plus exclusion lists and sort keys. Results are paged with skip
 * and take, which default to the first ten.
 */
namespace PelriRia.MobileApp.Business.Products.Services
{
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IProductSearchService
{
    Task<ProductSearchOutput> SearchProductsAsync(
            string quickSearch,
            IEnumerable<int> productIds,
            int? themeId,
            IEnumerable<string> offerTypes,
            bool isAdultContent,
            IEnumerable<int> excludedThemeId,
            int? categoryId,
            IEnumerable<int> excludedCategoryId,
            IEnumerable<int> tagsId,
            IEnumerable<string> sort,
            int skip = 0,
            int take = 10);
}
}
