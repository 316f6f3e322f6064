/*
 * Base favorite record: a product id and when the change happened.
 */
using System;

namespace PelriRia.MobileApp.Business.Favorites
{
    public class FavoriteEvent
    {
        public int ProductId { get; set; }
        public DateTime EventDate { get; set; }
    }
}
