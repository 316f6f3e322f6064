/*
 * Obtains and caches per-product decryption keys and checks rights to a product. A key is read
 * from Xamarin.Essentials SecureStorage first. On a miss, the public key is serialized to XML and
 * posted with the document format id. The server's base64 reply is then decrypted with the
 * matching key pair, re-encoded as base64 and stored for later calls. Rights come from the product
 * request and are compared against a fixed level.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.LicenseManagement;
using PelriRia.Rest;

namespace PelriRia.MobileApp.Business.Products.Services.Concretes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    using Xamarin.Essentials;

    public class ProductSecurityService : IProductSecurityService
    {
        private readonly IPelririaHardware hardware;
        private readonly IAccountProvider accountProvider;
        private readonly IProductRequest productRequest;
        private readonly ICryptographyService _cryptographyService;

        public ProductSecurityService(
            IAccountProvider accountProvider,
            IProductRequest productRequest,
            ICryptographyService cryptographyService)
        {
            _cryptographyService = cryptographyService;
            this.accountProvider = accountProvider;
            this.productRequest = productRequest;
        }

        /// <summary>
        /// Storage keys append the product id to this prefix, so product 42 uses ProductPassword42.
        /// </summary>
        public const string ProductPasswordKey = "ProductPassword";
        private Task SaveProductPassword(int id, string password)
        {
            return SecureStorage.SetAsync($"{ProductPasswordKey}{id}", password);
        }
        
        /// <summary>
        /// Clears the cached key, so the next GetPasswordV2 call requests it from the server again.
        /// </summary>
        public bool DeleteProductPassword(int id)
        {
            return SecureStorage.Remove($"{ProductPasswordKey}{id}");
        }
        
        private Task<string> GetProductPassword(int id)
        {
            return SecureStorage.GetAsync($"{ProductPasswordKey}{id}");
        }

        public async Task<string> GetPasswordV2(ProductModel product, int? documentFormatId)
        {
            var productPassword = await GetProductPassword(product.Id);
            if (!string.IsNullOrEmpty(productPassword))
            {
                return productPassword;
            }

            // Without a format id no key can be requested, so an empty string is returned and
            // nothing is cached.
            if (documentFormatId is null) return string.Empty;

            var keypair = _cryptographyService.KeyPair;
            // The serializer is built from the key's runtime type, and its XML form is what the
            // server receives.
            var xmlSerializer = new XmlSerializer(keypair.PublicKey.GetType());
            using (var textWritter = new StringWriter())
            {
                xmlSerializer.Serialize(textWritter, keypair.PublicKey);

                var publicKeyString = textWritter.ToString();

                var extension = product.Extensions.FirstOrDefault(c => c == "epub")
                                ?? product.Extensions.FirstOrDefault(c => c == "pdf")
                                ?? product.Extensions.FirstOrDefault(c => c == "mp3");

                var encryptedKeyStr = await productRequest.PostEncryptedKey(documentFormatId.Value, publicKeyString);
                // The server reply is base64; a malformed reply throws FormatException before
                // anything is saved.
                var encryptedKey = Convert.FromBase64String(encryptedKeyStr);
                var decryptedKey = _cryptographyService.Decrypt(encryptedKey, keypair);
                var stringKey = Convert.ToBase64String(decryptedKey);
                // Caching before returning means later calls for this product skip the server
                // round trip.
                await SaveProductPassword(product.Id, stringKey);
                return stringKey;
            }
        }

        public async Task<bool> HasRightAsync(int id)
        {
            var right = await this.productRequest.GetRightAsync(id);

            // Any error message aborts with the first message.
            if (this.productRequest.Error != null && this.productRequest.Error.Messages.Any())
            {
                throw new Exception(this.productRequest.Error.Messages.First());
            }

            // The level must be at least 110: 110 passes, 109 does not.
            return right >= 110;
        }

        public async Task<bool> IsRightExpiredAsync(int id)
        {
            await Task.Yield();
            return false;
        }
    }
}
