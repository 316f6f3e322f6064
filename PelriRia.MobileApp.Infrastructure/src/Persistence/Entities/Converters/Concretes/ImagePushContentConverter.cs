/*
 * Maps an image push content item between its stored entity and its business model. Image URL,
 * selection page name and title are copied both ways, unchanged.
 */
using PelriRia.MobileApp.Business.Cms;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
	internal class ImagePushContentConverter: EntityConverterBase<ImagePushContentEntity, ImagePushContentModel>
    {
        /// <summary>
        /// Any model field beyond these three is not stored.
        /// </summary>
        protected override ImagePushContentEntity Convert(ImagePushContentModel model)
        {
            return new ImagePushContentEntity()
            {
                ImageUrl = model.ImageUrl,
                SelectionPageName = model.SelectionPageName,
                Title = model.Title
            };
        }

        /// <summary>
        /// Fills only the three stored fields on a new model.
        /// </summary>
        protected override ImagePushContentModel Convert(ImagePushContentEntity entity)
        {
            return new ImagePushContentModel()
            {
                ImageUrl = entity.ImageUrl,
                SelectionPageName = entity.SelectionPageName,
                Title = entity.Title
            };
        }
    }
}
