/*
 * SQLite.Net row for one bookmark in a product, keyed locally by an auto-incremented RowId, with a
 * nullable BookmarkId beside it, a Deleted flag, and update and synchronisation times.
 */
using System;
using SQLite.Net.Attributes;
using PelriRia.MobileApp.Business.Bookmarks;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class BookmarkEntity
    {
        [PrimaryKey, AutoIncrement]
        public int RowId { get; set; }

        /// <summary>
        /// The index on UserId lets lookups filtered by user avoid scanning the whole table.
        /// </summary>
        [Indexed]
        public int UserId { get; set; }

        public int ProductId { get; set; }

        public int? BookmarkId { get; set; }

        public string IdRef { get; set; }

        public string ContentCFI { get; set; }

        public string Note { get; set; }

        public bool Deleted { get; set; }

        public DateTime DateUpdate { get; set; }

        public DateTime DateSynchonized { get; set; }

        public int PageNumber { get; set; }

        public decimal Progress { get; set; }

        public BookmarkType Type { get; set; }
    }
}
