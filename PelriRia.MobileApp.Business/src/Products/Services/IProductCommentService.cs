/*
 * Fetches one page of comments for a product, using skip and take.
 */
namespace PelriRia.MobileApp.Business.Products.Services
{
using System.Threading.Tasks;

public interface IProductCommentService
{
    Task<ProductCommentOutputModel> GetProductCommentsAsync(int productId, int skip, int take);
}
}
