/*
 * Translates offline entries between the stored OfflineEntity row and OfflineModel, with one
 * Convert overload for each direction.
 */
using PelriRia.MobileApp.Business.Offlines;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
    /// <summary>
    /// Same shape as the favourite converter: the product reference shrinks to its id.
    /// </summary>
    class OfflineConverter: EntityConverterBase<OfflineEntity, OfflineModel>
    {
        /// <summary>
        /// ProductId is dropped on reading, so the model comes back without a Product; only the
        /// date, user and auto-download flag survive.
        /// </summary>
        protected override OfflineModel Convert(OfflineEntity entity)
        {
            return new OfflineModel()
            {
                OfflinedDate = entity.OfflinedDate,
                UserId = entity.UserId,
                SkipAutoDownload = entity.SkipAutoDownload
            };
        }

        protected override OfflineEntity Convert(OfflineModel entity)
        {
            // A null Product writes ProductId 0, so such rows cannot be told apart by product.
            return new OfflineEntity()
            {
                OfflinedDate = entity.OfflinedDate,
                UserId = entity.UserId,
                ProductId = (entity.Product == null) ? 0 : entity.Product.Id,
                SkipAutoDownload = entity.SkipAutoDownload,
            };
        }
    }
}
