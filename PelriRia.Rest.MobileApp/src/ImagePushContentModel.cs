/*
 * Describes one image push of the home content: image, title and selection page.
 */
namespace PelriRia.Rest.MobileApp.Models
{
    public class ImagePushContentModel
    {
        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string SelectionPageName { get; set; }
    }
}
