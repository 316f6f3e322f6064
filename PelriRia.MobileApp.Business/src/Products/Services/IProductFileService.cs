/*
 * Manages local product and extract files: downloading, per-product progress values, path
 * resolution, availability checks and deletion. Handlers are registered and removed per product id
 * and fired through Raise. A list of products being downloaded is queried with IsDownloading and
 * pruned with RemoveFromDownloadingList or ClearDownloadingKeys. Many lookups have overloads that
 * take either a ProductModel or a product id, some with an explicit file extension. Expired audio
 * files can be removed in bulk from a list of products.
 */
namespace PelriRia.MobileApp.Business.Products.Services
{
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IProductFileService
{
    void UpdateDownloadPercentageInfo(int productId, float percentage);
    float GetDownloadPercentageForProduct(int productId);
    bool IsDownloading(int id);
    void Register(int id, Delegate handler);
    void Remove(int id, Delegate handler);
    void Delete(int productId);
    Task DownloadExtractAsync(ProductModel product);
    Task DownloadProductAsync(ProductModel product);
    Task<string> GetExtractExtension(ProductModel product);
    string GetFilePathForExtractId(int id, string extension);
    string GetFilePathForProduct(ProductModel product);
    string GetFilePathForProductExtract(ProductModel product);
    string GetFilePathForProductId(int id);
    string GetFilePathForProductId(int id, string extension);
    bool IsFileAvailableInLocal(ProductModel product);
    bool IsExtractFileAvailableInLocal(ProductModel product);
    bool IsExtractFileAvailableInLocal(int productId);
    bool IsProductFileAvailableInLocal(ProductModel product);
    bool IsProductFileAvailableInLocal(int productId);
    Task DownloadProductWithStreamAsync(ProductModel productIsd);
    string GetProductExtension(ProductModel product);
    void DeleteExpiredAudioFiles(List<ProductModel> ProductModels);
    void Raise(int id, object sender, EventArgs e);
    void RemoveFromDownloadingList(int productId);
    void ClearDownloadingKeys();
}
}
