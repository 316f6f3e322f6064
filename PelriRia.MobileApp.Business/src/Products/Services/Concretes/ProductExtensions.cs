/*
 * Decides whether a product should open as an extract: only when the user lacks read rights and
 * the product has extract data.
 */
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Rights.Services;

namespace PelriRia.MobileApp.Business.Products.Services.Concretes
{
    public class ProductExtensions : IProductExtensions
    {
        public bool MustReadExtract(IProductRightsProvider rightsProvider, int userId, ProductModel product)
        {
            // Read rights win, so a user who can read the book never gets the extract.
            if (rightsProvider.CanUserReadBook(product.Id, userId))
                return false;

            return product.Extract != null;
        }
    }
}
