/*
 * SQLite.Net row linking a product to a shelf push content at a given Order; ShelfPushContentId is
 * indexed for per-shelf lookups.
 */
using System;
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class ShelfProductLinkEntity
    {
        [PrimaryKey]
        public Guid Id { get; set; }

        [Indexed]
        public Guid ShelfPushContentId { get; set; }

        public int ProductId { get; set; }

        public int Order { get; set; }
    }
}
