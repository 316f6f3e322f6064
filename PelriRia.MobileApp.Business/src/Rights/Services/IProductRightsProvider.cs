/*
 * Checks whether a given user may read a given product.
 */
namespace PelriRia.MobileApp.Business.Rights.Services
{
public interface IProductRightsProvider
{
    bool CanUserReadBook(int productId, int userId);
}
}
