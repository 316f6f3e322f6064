/*
 * Repository for shelf push contents on DefaultRepository, passing CreateFlags.None to the base
 * and supplying ShelfPushContentConverter for the model/entity mapping.
 */
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class ShelfPushRepository : DefaultRepository<ShelfPushContentModel, ShelfPushContentEntity>, IShelfPushRepository
    {
        public ShelfPushRepository(IEntitiesStorage storage)
            : base(storage, SQLite.Net.Interop.CreateFlags.None)
        {
        }
        /// <summary>
        /// Each read of Converter creates a fresh ShelfPushContentConverter; nothing is cached
        /// between calls.
        /// </summary>
        public override IEntityConverter<ShelfPushContentEntity, ShelfPushContentModel> Converter => new ShelfPushContentConverter();
    }
}
