/*
 * SQLite.Net row marking a product as kept offline for a user, with the date it was offlined and a
 * SkipAutoDownload flag; UserId is indexed.
 */
using System;
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class OfflineEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int ProductId { get; set; }

        public DateTime OfflinedDate { get; set; }

        [Indexed]
        public int UserId { get; set; }

        public bool SkipAutoDownload { get; set; }
    }
}
