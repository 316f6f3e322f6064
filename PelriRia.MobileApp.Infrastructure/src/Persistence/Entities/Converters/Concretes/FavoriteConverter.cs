/*
 * Translates favourites between the stored FavoriteEntity row and the FavoriteModel used by
 * business code, with one Convert overload for each direction.
 */
using PelriRia.MobileApp.Business.Favorites;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Converters.Concretes
{
    /// <summary>
    /// Stores only the product id; the read side never rebuilds Product, so callers must attach it
    /// themselves.
    /// </summary>
    class FavoriteConverter: EntityConverterBase<FavoriteEntity, FavoriteModel>
    {
        /// <summary>
        /// The row's ProductId is not copied back, so the returned model has no Product even when
        /// the row names one.
        /// </summary>
        protected override FavoriteModel Convert(FavoriteEntity entity)
        {
            return new FavoriteModel()
            {
                FavoritedDate = entity.FavoritedDate,
                UserId = entity.UserId,
                SkipAutoDownload = entity.SkipAutoDownload
            };
        }

        protected override FavoriteEntity Convert(FavoriteModel entity)
        {
            // A favourite whose Product is null is saved with ProductId 0 instead of failing on
            // Product.Id.
            return new FavoriteEntity()
            {
                FavoritedDate = entity.FavoritedDate,
                UserId = entity.UserId,
                ProductId = (entity.Product == null) ? 0 : entity.Product.Id,
                SkipAutoDownload = entity.SkipAutoDownload,
			};
        }
    }
}
