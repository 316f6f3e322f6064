/*
 * SQLite.Net row recording when a user viewed a product; UserId is indexed, and Integrated carries
 * a Default attribute for its column default.
 */
using System;
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class LastReadingEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int ProductId { get; set; }

        public DateTime ViewDate { get; set; }

        [Indexed]
        public int UserId { get; set; }

        [Default(false, true)]
        public bool Integrated { get; set; }
    }
}
