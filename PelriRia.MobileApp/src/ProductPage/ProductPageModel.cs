/*
 * Pairs a product with its favorite and offline flags for display on one product page.
 */
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.ProductPage
{
    public class ProductPageModel
    {
        public ProductModel Product { get; set; }

        public bool IsInFavorite { get; set; }

        public bool IsInOffline { get; set; }
    }
}
