/*
 * Adds no calls; it gives the factory and token to its base.
 */
using System;

namespace PelriRia.Rest
{
    internal class EmbedRequest : PelriRiaRequest, IEmbedRequest
    {
        public EmbedRequest(Func<DisposableClient> clientFactory, string token)
            : base(clientFactory, token)
        {
        }
    }
}
