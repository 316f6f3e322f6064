/*
 * Bus event recording which user favorited which product and when, as plain settable properties.
 */
using System;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Favorites.Events
{
    public class FavoriteAdded : Event
    {
        public int ProductId { get; set; }
        public int UserId { get; set; }
        public DateTime Date { get; set; }
    }
}
