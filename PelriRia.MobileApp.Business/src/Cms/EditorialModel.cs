    /*
     * Home page editorial block: a background image, two image-and-link pairs, a TypeId, and Order
     * inherited from HomeItemContentModel.
     */
    namespace PelriRia.MobileApp.Business.Cms
{
    public class EditorialModel : HomeItemContentModel
    {
        public string BackgroundImage { get; set; }
        public string FirstImage { get; set; }
        public string FirstLink { get; set; }
        public string SecondImage { get; set; }
        public string SecondLink { get; set; }
        public int TypeId { get; set; }
    }
}
