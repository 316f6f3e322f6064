using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using PelriRia.Rest.Models.Products;

namespace PelriRia.Rest
{
    public interface IProductRequest : IPelriRiaRequest
    {
        void SetHeader(string name, string value);

        /// <summary>
        /// Right level of the account on the product.
        /// </summary>
        Task<int> GetRightAsync(int id);

        Task<IEnumerable<ProductRightModel>> GetRightAsync(int[] ids);

        Task<ProductGetModel> GetAsync(int id);

        Task<ProductDownloadLinkModel> GetProductDownloadLinkForMobileAppAsync(int id);

        Task DownloadFileToStreamAsync(int id, string extension, Stream stream, IProgress<DownloadBytesProgress> progress);

        Task DownloadExtractToStreamAsync(int id, string extension, Stream stream, IProgress<DownloadBytesProgress> progress);

        /// <summary>
        /// The key of a document format, encrypted for the given RSA public key (XML); base64.
        /// </summary>
        Task<string> PostEncryptedKey(int documentFormatId, string publicKey);
    }
}
