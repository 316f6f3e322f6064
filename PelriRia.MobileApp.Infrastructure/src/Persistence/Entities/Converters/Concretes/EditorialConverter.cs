/*
 * Maps editorial content between its stored entity and its business model in both directions. Both
 * conversions copy the same seven fields: order, two images with their links, type id and
 * background image. Nothing else is carried, so a round trip keeps exactly these values.
 */
using PelriRia.MobileApp.Business.Cms;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
    class EditorialConverter: EntityConverterBase<EditorialEntity, EditorialModel>
    {
        /// <summary>
        /// Builds a fresh model; no reference to the entity is kept.
        /// </summary>
        protected override EditorialModel Convert(EditorialEntity model)
        {
            return new EditorialModel()
            {
                Order = model.Order,
                FirstImage = model.FirstImage,
                SecondImage = model.SecondImage,
                SecondLink = model.SecondLink,
                TypeId = model.TypeId,
                FirstLink = model.FirstLink,
                BackgroundImage = model.BackgroundImage
            };
        }

        /// <summary>
        /// Mirror of the conversion above, so a field added to one direction must be added to the
        /// other or it will be lost when saved and reloaded.
        /// </summary>
        protected override EditorialEntity Convert(EditorialModel model)
        {
            return new EditorialEntity()
            {
                Order = model.Order,
                FirstImage = model.FirstImage,
                SecondImage = model.SecondImage,
                SecondLink = model.SecondLink,
                TypeId = model.TypeId,
                FirstLink = model.FirstLink,
                BackgroundImage = model.BackgroundImage
            };
        }
    }
}
