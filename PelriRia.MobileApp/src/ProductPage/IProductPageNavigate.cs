/*
 * Exposes a product list and a count, and asynchronously builds a product page model for a given
 * index.
 */
namespace PelriRia.MobileApp.ProductPage
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Business.Products;

    public interface IProductPageNavigate
    {
        Task<ProductPageModel> GetPageModelAsync(int index);
        IList<ProductModel> Products { get; }
        int Count { get; }
    }
}
