/*
 * Storage of ProductRightsModel items as ProductRightsEntity rows; all its members come from
 * IModelStorage and IDisposable.
 */
using System;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public interface IProductRightsRepository : IModelStorage<ProductRightsModel, ProductRightsEntity>, IDisposable
    {
    }
}
