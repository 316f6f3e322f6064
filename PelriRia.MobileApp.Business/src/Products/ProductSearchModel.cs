namespace PelriRia.MobileApp.Business.Products
{
    /// <summary>
    /// model used for business object to handle product searches on Android/IOS/UWP views
    /// </summary>
    public class ProductSearchModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
    }
}
