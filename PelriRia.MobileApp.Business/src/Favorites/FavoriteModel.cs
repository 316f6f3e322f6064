/*
 * Favorite as returned by the remote service: product, user and date, plus a flag that
 * GetFavoritesAsync leaves false.
 */
using System;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Business.Favorites
{
    public class FavoriteModel
    {
        public DateTime FavoritedDate { get; set; }
        public ProductModel Product { get; set; }
        public int UserId { get; set; }

        public bool SkipAutoDownload { get; set; }
    }
}
