/*
 * Repository for editorial content that adds no queries of its own and relies entirely on the base
 * repository.
 */
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;
using SQLite.Net.Interop;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class EditorialRepository : DefaultRepository<EditorialModel, EditorialEntity>, IEditorialRepository
    {
        /// <summary>
        /// A single converter built once, unlike the per-access converters in the other
        /// repositories.
        /// </summary>
        private readonly EditorialConverter converter;

        /// <summary>
        /// Passes the AutoIncPK create flag to the base constructor.
        /// </summary>
        public EditorialRepository(IEntitiesStorage storage) : base(storage, CreateFlags.AutoIncPK)
        {
            converter = new EditorialConverter();
        }

        public override IEntityConverter<EditorialEntity, EditorialModel> Converter => converter;
    }
}
