/*
 * SQLite.Net row caching a product's catalogue data: text fields, offer and extension enums, an
 * estimated read time, owner names, and optional price, category and theme ids.
 */
using System;
using SQLite.Net.Attributes;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class ProductEntity
    {
        /// <summary>
        /// ProductId is the primary key without auto-increment, so the caller supplies it and each
        /// product has one row.
        /// </summary>
        [PrimaryKey]
        public int ProductId { get; set; }
        /// <summary>
        /// MaxLength attributes set declared column sizes; the nullable properties map to columns
        /// that may hold NULL.
        /// </summary>
        [MaxLength(200)]
        public string Title { get; set; }
        public string Description { get; set; }
        [MaxLength(200)]
        public string ImageUrl { get; set; }
        [MaxLength(80)]
        public string Author { get; set; }
        [MaxLength(80)]
        public string Narrator { get; set; }
        public ProductOfferType Offers { get; set; }
        public ProductExtension Extensions { get; set; }
        public int Order { get; set; }
        public TimeSpan EstimatedReadTime { get; set; }
        [MaxLength(100)]
        public string OwnerUserName { get; set; }
        [MaxLength(100)]
        public string OwnerDisplayableUserName { get; set; }
        public decimal? RentalPrice { get; set; }
        public int? CategoryId { get; set; }
        public int? ThemeId { get; set; }
        public int? RootThemeId { get; set; }
        [MaxLength(100)]
        public string DocumentProtectionTypeName { get; set; }
    }
}
