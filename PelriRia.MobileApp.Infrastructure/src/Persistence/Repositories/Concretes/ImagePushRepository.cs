/*
 * Stores ImagePushContentModel items as ImagePushContentEntity records. The DefaultRepository base
 * does the storage work, and this class supplies only the converter between the two types.
 */
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories.Concretes
{
    public class ImagePushRepository : DefaultRepository<ImagePushContentModel, ImagePushContentEntity>, IImagePushRepository
    {
	    public ImagePushRepository(IEntitiesStorage storage) 
            : base(storage)
	    {
		
	    }

        public override IEntityConverter<ImagePushContentEntity, ImagePushContentModel> Converter
        {
            // Creates a new converter on every access.
            get { return new ImagePushContentConverter(); }
        }
    }
}
