/*
 * A thumbnail link with a width that may be absent.
 */
namespace PelriRia.Rest.Models.Products
{
    public class ProductGetThumbnailUrl
    {
        public int? Width { get; set; }

        public string Url { get; set; }
    }
}
