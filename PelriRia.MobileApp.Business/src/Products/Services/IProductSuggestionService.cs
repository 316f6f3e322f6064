/*
 * Returns products suggested for a given product: three unless another take count is passed.
 */
namespace PelriRia.MobileApp.Business.Products.Services
{
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IProductSuggestionService
{
    Task<IEnumerable<ProductModel>> GetProductSuggestionsAsync(int productId, int take = 3);
}
}
