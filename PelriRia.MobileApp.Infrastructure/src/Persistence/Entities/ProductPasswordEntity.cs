/*
 * SQLite.Net row holding one password string per product, keyed by ProductId.
 */
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class ProductPasswordEntity
    {
        [PrimaryKey]
        public int ProductId { get; set; }

        public string Password { get; set; }
    }
}
