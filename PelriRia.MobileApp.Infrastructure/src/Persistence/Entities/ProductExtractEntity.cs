/*
 * SQLite.Net row storing a ProductExtension value per product, keyed by the caller-supplied
 * ProductId.
 */
using SQLite.Net.Attributes;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class ProductExtractEntity
    {
        [PrimaryKey]
        public int ProductId { get; set; }

        public ProductExtension Extensions { get; set; }
    }
}
