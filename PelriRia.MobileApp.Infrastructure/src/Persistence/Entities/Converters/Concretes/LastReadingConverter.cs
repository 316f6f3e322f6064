/*
 * Maps a last-viewed record between its stored entity and the business model. Only the product id
 * is stored for the product, plus view date, user id and the integrated flag.
 */
using PelriRia.MobileApp.Business.LastViews;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
    class LastReadingConverter: EntityConverterBase<LastReadingEntity, LastViewModel>
    {
        /// <summary>
        /// Reads model.Product.Id, so the model must carry a product or this throws.
        /// </summary>
        protected override LastReadingEntity Convert(LastViewModel model)
        {
            return new LastReadingEntity()
            {
                ProductId = model.Product.Id,
                ViewDate = model.ViewDate,
                UserId = model.UserId,
                Integrated = model.Integrated
            };
        }

        /// <summary>
        /// The product is not restored and IsInFavorite is always false; the caller must fill
        /// these.
        /// </summary>
        protected override LastViewModel Convert(LastReadingEntity entity)
        {
            return new LastViewModel()
            {
                UserId = entity.UserId,
                IsInFavorite = false,
                ViewDate = entity.ViewDate,
                Integrated = entity.Integrated
            };
        }
    }
}
