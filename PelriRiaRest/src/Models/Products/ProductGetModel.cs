/*
 * Product data that holds only an optional theme id.
 */
namespace PelriRia.Rest.Models.Products
{
    public class ProductGetModel
    {
        public int? ThemeId { get; set; }
    }
}
