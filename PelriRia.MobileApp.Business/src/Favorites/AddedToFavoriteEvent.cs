/*
 * Favorite event that PutFavoritesAsync turns into a remote add call.
 */
namespace PelriRia.MobileApp.Business.Favorites
{
    public class AddedToFavoriteEvent : FavoriteEvent
    {
    }
}
