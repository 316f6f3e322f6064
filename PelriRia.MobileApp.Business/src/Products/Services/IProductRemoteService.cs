/*
 * Loads one product or several products by id, and fetches audiobook information from a streaming
 * API given its base URL and an auth token.
 */
namespace PelriRia.MobileApp.Business.Products.Services
{
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IProductRemoteService
{
    Task<ProductModel> GetProductAsync(int id);
    Task<IEnumerable<ProductModel>> GetProductsAsync(IEnumerable<int> ids);
    Task<Products.RemoteModels.AudioInfoModel> GetAudioBookInfoFromStreamingAPI(string baseStreamingUrl, int productId, string authToken);
}
}
