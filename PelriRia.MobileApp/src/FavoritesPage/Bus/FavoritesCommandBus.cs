/*
 * Registers the favourites command handlers as the bus is constructed, pairing AddFavorite,
 * LoadRemoteFavorites and LoadLocalFavorites with their handler types in the base CommandsBus.
 */
using PelriRia.MobileApp.Business.Favorites.Commands;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;

namespace PelriRia.MobileApp.FavoritesPage.Bus
{
    public class FavoritesCommandBus : CommandsBus
    {
        public FavoritesCommandBus(IMonitor monitor, IContainer container) : base(monitor, container)
        {
            Handle<AddFavorite, AddFavoriteHandler>();
            Handle<LoadRemoteFavorites, LoadRemoteFavoritesHandler>();
            Handle<LoadLocalFavorites, LoadLocalFavoritesHandler>();
        }
    }
}
