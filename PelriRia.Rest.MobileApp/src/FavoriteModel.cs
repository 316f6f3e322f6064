/*
 * Pairs a favorited product with the date it was favorited.
 */
using System;

namespace PelriRia.Rest.MobileApp.Models
{
    public class FavoriteModel
    {
        public DateTime FavoritedDate { get; set; }
        public ProductModel Product { get; set; }
    }
}
