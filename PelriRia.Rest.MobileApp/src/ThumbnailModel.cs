/*
 * A thumbnail link with its width, which may be absent.
 */
namespace PelriRia.Rest.MobileApp.Models
{
    public class ThumbnailModel
    {
        public int? Width { get; set; }

        public string Url { get; set; }
    }
}
