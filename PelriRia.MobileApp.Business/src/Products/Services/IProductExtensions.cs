/*
 * Decides, with the help of a rights provider, whether a user must read only a product's extract.
 */
namespace PelriRia.MobileApp.Business.Products.Services
{
using PelriRia.MobileApp.Business.Rights.Services;

public interface IProductExtensions
{
    bool MustReadExtract(IProductRightsProvider rightsProvider, int userId, ProductModel product);
}
}
