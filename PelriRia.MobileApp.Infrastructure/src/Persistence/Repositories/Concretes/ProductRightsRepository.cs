/*
 * Repository for product rights on DefaultRepository, passing the storage and
 * CreateFlags.AutoIncPK to the base and supplying ProductRightsConverter to map ProductRightsModel
 * to ProductRightsEntity.
 */
using System;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;


namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class ProductRightsRepository : DefaultRepository<ProductRightsModel, ProductRightsEntity>, IProductRightsRepository
    {
        public ProductRightsRepository(IEntitiesStorage storage)
            : base(storage, SQLite.Net.Interop.CreateFlags.AutoIncPK)
        {
        }

        /// <summary>
        /// The expression-bodied property builds a new ProductRightsConverter on every access
        /// rather than caching one.
        /// </summary>
        public override IEntityConverter<ProductRightsEntity, ProductRightsModel> Converter => new ProductRightsConverter();
    }
}
