/*
 * Fetches one page of a product's comments. For example, skip 20 and take 10 send
 * "?skip=20&take=10", and a failed call returns the default value with Error set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Models.Products;

namespace PelriRia.Rest
{
    internal class ProductCommentRequest : PelriRiaRequest, IProductCommentRequest
    {
        public ProductCommentRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }

        public Task<ProductGetCommentsModel> GetCommentsAsync(int productId, int skip, int take)
        {
            var parameters = new Dictionary<string, string> { { "skip", skip.ToString() }, { "take", take.ToString() } };
            return GetAsync<ProductGetCommentsModel>($"api/v1/products/{productId}/comments?{parameters.ToQueryString()}");
        }
    }
}
