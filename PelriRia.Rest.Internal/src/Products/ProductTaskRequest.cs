/*
 * Reads, searches and updates product tasks through the inherited request helpers; the constructor
 * sets no BaseUrl of its own. Each method opens a client from the factory in a using block and
 * builds a path under api/v1/product-task. It then awaits GetAsync, PostWithEnumerableResultAsync
 * or PostWithResultAsync inside that block, so the DisposableClient is disposed only after the
 * helper call finishes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Products.Models;

namespace PelriRia.Rest.Internal.Products
{
    public class ProductTaskRequest : PelriRiaRequest, IProductTaskRequest
    {
        public ProductTaskRequest(Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {

        }

        public async Task<ProductTaskOutput> GetByIdAsync(int taskId)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;

                // The task id goes into the path; for example, task 42 gives
                // api/v1/product-task/42.
                var url = "api/v1/product-task/{id}".Replace("{id}", taskId.ToString());
                var responseMessage = await this.GetAsync<ProductTaskOutput>(url).ConfigureAwait(false);
                return responseMessage;
            }
        }

        public async Task<IEnumerable<ProductTaskOutput>> SearchAsync(ProductTaskSearchInput input)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;

                var url = "api/v1/product-task/search";
                var responseMessage = await this.PostWithEnumerableResultAsync<ProductTaskOutput>(url, input).ConfigureAwait(false);
                return responseMessage;
            }
        }

        public async Task<ProductTaskOutput> UpdateAsync(ProductTaskUpdateInput input)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;

                var url = "api/v1/product-task/update";
                var result = await this.PostWithResultAsync<ProductTaskOutput>(url, input).ConfigureAwait(false);
                return result;
            }
        }
    }
}
