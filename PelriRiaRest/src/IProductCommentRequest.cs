/*
 * Reads a product's comments one page at a time, through skip and take.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Models.Products;

namespace PelriRia.Rest
{
    public interface IProductCommentRequest : IPelriRiaRequest
    {
        Task<ProductGetCommentsModel> GetCommentsAsync(int productId, int skip, int take);
    }
}
