/*
 * Bus event naming a product and a user, with no timestamp field.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Favorites.Events
{
    public class FavoriteDownloadStarted : Event
    {
        public int ProductId { get; set; }
        public int UserId { get; set; }
    }
}
