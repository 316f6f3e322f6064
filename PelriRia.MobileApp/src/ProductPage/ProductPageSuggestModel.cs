/*
 * Plain data for one suggested product: id, image and title.
 */
namespace PelriRia.MobileApp.ProductPage
{
    public class ProductPageSuggestModel
    {
        public int Id { get; set; }
        public string ImageSource { get; set; }
        public string Title { get; set; }
    }
}
