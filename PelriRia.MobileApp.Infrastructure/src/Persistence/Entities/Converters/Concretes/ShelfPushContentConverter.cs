/*
 * Maps shelf push content between entity and model, copying title, order and total count. The
 * model's Id is stored as the entity's ShelfPushId.
 */
using PelriRia.MobileApp.Business.Cms;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
	class ShelfPushContentConverter: EntityConverterBase<ShelfPushContentEntity, ShelfPushContentModel>
    {
        /// <summary>
        /// ShelfPushId becomes the model's Id.
        /// </summary>
        protected override ShelfPushContentModel Convert(ShelfPushContentEntity entity)
        {
            return new ShelfPushContentModel()
            {
                Id = entity.ShelfPushId,
                Title = entity.Title,
                Order = entity.Order,
                TotalCount = entity.TotalCount
            };
        }

        /// <summary>
        /// The model Id goes into ShelfPushId, the reverse of the mapping above.
        /// </summary>
        protected override ShelfPushContentEntity Convert(ShelfPushContentModel model)
        {
            return new ShelfPushContentEntity()
            {
                Title = model.Title,
                Order = model.Order,
                TotalCount = model.TotalCount,
                ShelfPushId = model.Id
            };
        }
    }
}
