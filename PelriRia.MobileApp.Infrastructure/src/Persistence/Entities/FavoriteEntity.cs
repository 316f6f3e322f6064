/*
 * SQLite.Net row marking a product as a user's favorite, with the date and a SkipAutoDownload
 * flag; UserId is indexed for per-user queries.
 */
using System;
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class FavoriteEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int ProductId { get; set; }

        public DateTime FavoritedDate { get; set; }

        [Indexed]
        public int UserId { get; set; }

        public bool SkipAutoDownload { get; set; }
    }
}
