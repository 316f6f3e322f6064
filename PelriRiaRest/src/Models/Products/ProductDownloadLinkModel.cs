/*
 * A download link, whether its file is encrypted, and an optional document format id.
 */
namespace PelriRia.Rest.Models.Products
{
    public class ProductDownloadLinkModel
    {
        public string Url { get; set; }

        public bool Encrypted { get; set; }

        public int? DocumentFormatId { get; set; }
    }
}
