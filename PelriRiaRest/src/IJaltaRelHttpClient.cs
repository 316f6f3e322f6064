/*
 * The HTTP surface the requests use: a send with a completion option, the default headers, and
 * string or Uri forms of GET, POST, PUT and DELETE. Because JaltaRelHttpClient routes every verb
 * through SendAsync, a decorator such as the HMAC signer overrides only that one call.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace PelriRia.Rest
{
    /// <summary>
    /// The HttpClient calls the requests make. BaseClient is the HttpClient underneath.
    /// </summary>
    public interface IJaltaRelHttpClient
    {
        /// <summary>
        /// A decorator passes this down, so the wrapper and the wrapped client share one
        /// HttpClient.
        /// </summary>
        HttpClient BaseClient { get; }

        HttpRequestHeaders DefaultRequestHeaders { get; }

        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption);

        Task<HttpResponseMessage> GetAsync(string requestUri);

        Task<HttpResponseMessage> GetAsync(Uri requestUri);

        Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content);

        Task<HttpResponseMessage> PostAsync(Uri requestUri, HttpContent content);

        Task<HttpResponseMessage> PutAsync(string requestUri, HttpContent content);

        Task<HttpResponseMessage> PutAsync(Uri requestUri, HttpContent content);

        Task<HttpResponseMessage> DeleteAsync(string requestUri);

        Task<HttpResponseMessage> DeleteAsync(Uri requestUri);
    }
}
