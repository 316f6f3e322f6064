/*
 * A request type that adds nothing to the base: no calls of its own, only token and headers.
 */
using System;

namespace PelriRia.Rest
{
    internal class ProductSuggestRequest : PelriRiaRequest, IProductSuggestRequest
    {
        public ProductSuggestRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }
    }
}
