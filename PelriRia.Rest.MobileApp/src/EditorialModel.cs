/*
 * Describes one editorial block of the home content: its type, two images with their links, a
 * background image and its order.
 */
namespace PelriRia.Rest.MobileApp.Models
{
    public class EditorialModel
    {
        public int TypeId { get; set; }
        public string FirstImage { get; set; }
        public string SecondImage { get; set; }
        public string BackgroundImage { get; set; }
        public string FirstLink { get; set; }
        public string SecondLink { get; set; }
        public int Order { get; set; }
    }
}
