/*
 * Reads and writes a product's vote through api/v1/account/vote/{productId}, and fetches vote
 * details for several products at once. The read issues its own GET, checks for 200 OK and reads
 * the body as a bare integer. The write and the details call hand their work to PostAsync and
 * PostWithEnumerableResultAsync without opening a client themselves.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Products.Models;

namespace PelriRia.Rest.Internal.Products
{
    public class ProductVoteRequest : PelriRiaRequest, IProductVoteRequest
    {
        public ProductVoteRequest(Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {

        }

        public async Task<int> GetProductVoteValueAsync(int productId)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;

                string url = "api/v1/account/vote/{productId}";
                url = url.Replace("{productId}", productId.ToString());

                var responseMessage = await client.GetAsync(this.GetUri(url)).ConfigureAwait(false);
                if (responseMessage.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(responseMessage).ConfigureAwait(false);
                    // -1 marks a failed read, returned after the response has gone to
                    // AddErrorsAsync.
                    return -1;
                }
                else
                {
                    return await GetObjectAsync<int>(responseMessage.Content).ConfigureAwait(false);
                }
            }
        }

        public async Task SetProductVoteValueAsync(int productId, int value, int? productVoteDefinitionId = null)
        {
            string url = "api/v1/account/vote/{productId}";
            url = url.Replace("{productId}", productId.ToString());

            // The same path is used with GET for reading and POST for writing. The body repeats
            // productId and sends productVoteDefinitionId as null when the caller gives none.
            await this.PostAsync(url, new
            {
                productId,
                value,
                productVoteDefinitionId
            }).ConfigureAwait(false);
        }

        public Task<IEnumerable<ProductVoteOutput>> GetProductsVotesDetailsAsync(IEnumerable<int> productsId)
        {
            string url = "api/v1/products/votesDetails";
            // The collection of product ids is itself the request body.
            return this.PostWithEnumerableResultAsync<ProductVoteOutput>(url, productsId);
        }
    }
}
