/*
 * Legacy SQLite.Net row of a reading position per product; ProductId alone is the primary key, so
 * the table holds one row per product whatever its UserId.
 */
using SQLite.Net.Attributes;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities.Legacy
{
    public class BookReadingStatusEntity
    {
        [PrimaryKey]
        public int ProductId { get; set; }

        public double Position { get; set; }

        public int Percent { get; set; }

        public ProductExtension Format { get; set; }

        public string IdRef { get; set; }

        public string ContentCFI { get; set; }

        [Indexed]
        public int UserId { get; set; }

    }
}
