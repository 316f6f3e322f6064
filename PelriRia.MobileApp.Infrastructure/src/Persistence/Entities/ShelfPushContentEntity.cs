/*
 * SQLite.Net row for a shelf push block: auto-incremented Id, a ShelfPushId Guid, a title, a total
 * count and an Order.
 */
using System;
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class ShelfPushContentEntity
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        public Guid ShelfPushId { get; set; }

        public string Title { get; set; }

        public int TotalCount { get; set; }

        public int Order { get; set; }
    }
}
