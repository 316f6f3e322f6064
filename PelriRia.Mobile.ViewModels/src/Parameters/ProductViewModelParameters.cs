/*
 * Navigation parameters for a product view. They carry the selected product id, flags telling
 * which screen navigation came from, and a shelf id. The product model and the search argument
 * travel as JSON strings, and the Deserialize methods turn them back into objects through the same
 * JSON helpers.
 */
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Catalog;
using PelriRia.MobileApp.Infrastructure.Helpers;

namespace PelriRia.Mobile.ViewModels.Parameters
{
    public class ProductViewModelParameters
    {
        public ProductViewModelParameters() { }
        /// <summary>
        /// Each JSON string is filled only when its argument is non-null and otherwise stays null.
        /// NotificationsHandler passes only an id with isFromNotifScenario set to true.
        /// </summary>
        public ProductViewModelParameters(int selectedProductId, ProductModel products = null, ShowProductArg searchArg = null, bool isFromNotifScenario = false)
        {
            IsFromNotificationScenario = isFromNotifScenario;
            SelectedProductId = selectedProductId;
            if (products != null)
                SerializedProducts = SerializeProducts(products);
            if (searchArg != null)
                SearchArgSerialized = SerializeSearchArgs(searchArg);
        }
        public bool IsFromNotificationScenario { get; set; }
        public int SelectedProductId { get; set; }
        public bool NavigateFromHome { get; set; }
        /// <summary>
        /// Stays Guid.Empty unless a caller sets it.
        /// </summary>
        public System.Guid SelectedShelfId { get; set; }
        public bool NavigateFromLastReading { get; set; }
        public bool NavigateFromOffline { get; set; }
        public bool NavigateFromFavorite { get; set; }
        public bool NavigateFromSuggest { get; set; }
        public string SerializedProducts { get; set; }
        public bool NavigateFromSearch { get; set; }
        public string SearchArgSerialized { get; set; }
        public string SerializeProducts(ProductModel products) => products.ToJson();
        public ProductModel DeserializeProducts() => SerializedProducts.FromJson<ProductModel>();
        public string SerializeSearchArgs(ShowProductArg searchArg) => searchArg.ToJson();

        public ShowProductArg DeserializeSearchArgs() => SearchArgSerialized.FromJson<ShowProductArg>();
    }
}
