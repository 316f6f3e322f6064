/*
 * Navigation parameters for a reader: product id, file path and password, plus the product as
 * optional JSON that DeserializeProduct turns back into a ProductModel.
 */
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Infrastructure.Helpers;

namespace PelriRia.Mobile.ViewModels.Parameters
{
    public class ReaderViewModelParameters
    {
        public ReaderViewModelParameters() { }
        public ReaderViewModelParameters(int productId, string filePath, string password, ProductModel product = null)
        {
            ProductId = productId;
            FilePath = filePath;
            Password = password;
            // Without a product, SerializedProduct stays null.
            if (product != null)
                SerializedProduct = SerializeProduct(product);
        }
        public int ProductId { get; set; }
        public string FilePath { get; set; }
        public string Password { get; set; }
        public string SerializedProduct { get; set; }

        public string SerializeProduct(ProductModel product) => product.ToJson();
        public ProductModel DeserializeProduct() => SerializedProduct.FromJson<ProductModel>();
    }
}
