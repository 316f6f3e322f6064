/*
 * Registers ProductPasswordEntity with the given entity storage and otherwise takes all of its
 * storage behaviour from ModelStorage.
 */
using PelriRia.MobileApp.Business.Offlines;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Data.Concretes;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class ProductPasswordRepository : ModelStorage, IProductPasswordRepository
    {
        public ProductPasswordRepository(IEntitiesStorage storage)
            : base(storage)
        {
            // Registration runs in the constructor, before callers can use any inherited storage
            // operation.
            storage.RegisterEntityType<ProductPasswordEntity>();
        }
    }
}
