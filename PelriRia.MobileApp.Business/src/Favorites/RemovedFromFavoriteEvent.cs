/*
 * Favorite event that PutFavoritesAsync turns into a remote delete call.
 */
namespace PelriRia.MobileApp.Business.Favorites
{
    public class RemovedFromFavoriteEvent : FavoriteEvent
    {
    }
}
