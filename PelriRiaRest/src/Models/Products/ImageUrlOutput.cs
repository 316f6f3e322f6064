/*
 * An image link with an optional width.
 */
namespace PelriRia.Rest.Models.Products
{
    public class ImageUrlOutput
    {
        public int? Width { get; set; }

        public string Url { get; set; }
    }
}
