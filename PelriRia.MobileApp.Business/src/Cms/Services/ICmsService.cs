/*
 * Fetches home page content and products for a shelf identified by a Guid, paged with skip and
 * take counts.
 */
namespace PelriRia.MobileApp.Business.Cms.Services
{
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Products;

public interface ICmsService
{
    Task<HomePageContentModel> GetHomePageContentModelAsync();
    Task<IEnumerable<ProductModel>> GetProductsForShelfAsync(Guid id, int skip, int take);
}
}
