/*
 * Deletes product passwords, gets a password for a document format, and checks whether a right on
 * a product exists or has expired.
 */
namespace PelriRia.MobileApp.Business.Products.Services
{
using System.Threading.Tasks;

public interface IProductSecurityService
{
    bool DeleteProductPassword(int id);
    Task<string> GetPasswordV2(ProductModel product, int? documentFormatId);
    Task<bool> HasRightAsync(int id);
    Task<bool> IsRightExpiredAsync(int id);
}
}
