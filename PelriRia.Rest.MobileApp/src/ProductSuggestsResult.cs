/*
 * Wraps the suggested products for one product; GetSuggests returns only Suggests.
 */
namespace PelriRia.Rest.MobileApp.Models
{
    public class ProductSuggestsResult
    {
        public int ProductId { get; set; }
        public ProductModel[] Suggests { get; set; }
    }
}
