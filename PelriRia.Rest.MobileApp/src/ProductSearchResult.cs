/*
 * Holds the products returned by SearchAsync together with the TotalResults count.
 */
namespace PelriRia.Rest.MobileApp.Models
{
    public class ProductSearchResult
    {
        public int TotalResults { get; set; }

        public ProductModel[] Products { get; set; }
    }
}
