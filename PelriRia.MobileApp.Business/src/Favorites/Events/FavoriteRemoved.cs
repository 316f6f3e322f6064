/*
 * Bus event naming the product and user whose favorite was removed.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Favorites.Events
{
    public class FavoriteRemoved : Event
    {
        public int ProductId { get; set; }
        public int UserId { get; set; }
    }
}
