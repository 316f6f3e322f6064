/*
 * Asks a URL-minifying service at a caller-supplied base URL to shorten one URL. It posts an
 * anonymous object whose single field is named url and lets the inherited PostWithResultAsync read
 * the reply into MinifiedUrlOutput.
 */
using System;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Minify.Models;

namespace PelriRia.Rest.Internal.Minify
{
    public class MinifyRequest : PelriRiaRequest, IMinifyRequest
    {
        public MinifyRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {
            this.BaseUrl = baseUrl;
        }

        public Task<MinifiedUrlOutput> MinifyAsync(string urlToMinify)
        {
            var url = $"api/minify";
            return PostWithResultAsync<MinifiedUrlOutput>(url, new { url = urlToMinify });
        }
    }
}
