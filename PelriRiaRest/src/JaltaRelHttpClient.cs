/*
 * Forwards every call to the wrapped HttpClient. Each verb method builds an HttpRequestMessage
 * with its method and content, and asks for the whole response body to be read before the task
 * completes. String URIs are turned into Uri first, and the default headers are the HttpClient's
 * own.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace PelriRia.Rest
{
    /// <summary>
    /// Plain IJaltaRelHttpClient over an HttpClient. Every verb goes through SendAsync, so a
    /// decorator only has to wrap that one call.
    /// </summary>
    public class JaltaRelHttpClient : IJaltaRelHttpClient
    {
        public JaltaRelHttpClient(HttpClient baseClient)
        {
            BaseClient = baseClient;
        }

        public HttpClient BaseClient { get; }

        public HttpRequestHeaders DefaultRequestHeaders => BaseClient.DefaultRequestHeaders;

        /// <summary>
        /// Virtual so that a subclass acts on every request, whichever verb method built it.
        /// </summary>
        public virtual Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption)
        {
            return BaseClient.SendAsync(request, completionOption);
        }

        /// <summary>
        /// new Uri(string) takes only absolute URIs, so a relative path throws UriFormatException
        /// here even when BaseClient has a BaseAddress.
        /// </summary>
        public Task<HttpResponseMessage> GetAsync(string requestUri) => GetAsync(new Uri(requestUri));

        /// <summary>
        /// ResponseContentRead makes the task end after the body is buffered; a caller wanting to
        /// stream a body calls SendAsync with ResponseHeadersRead.
        /// </summary>
        public Task<HttpResponseMessage> GetAsync(Uri requestUri) => SendAsync(new HttpRequestMessage(HttpMethod.Get, requestUri), HttpCompletionOption.ResponseContentRead);

        public Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content) => PostAsync(new Uri(requestUri), content);

        public Task<HttpResponseMessage> PostAsync(Uri requestUri, HttpContent content) => SendAsync(new HttpRequestMessage(HttpMethod.Post, requestUri) { Content = content }, HttpCompletionOption.ResponseContentRead);

        public Task<HttpResponseMessage> PutAsync(string requestUri, HttpContent content) => PutAsync(new Uri(requestUri), content);

        public Task<HttpResponseMessage> PutAsync(Uri requestUri, HttpContent content) => SendAsync(new HttpRequestMessage(HttpMethod.Put, requestUri) { Content = content }, HttpCompletionOption.ResponseContentRead);

        public Task<HttpResponseMessage> DeleteAsync(string requestUri) => DeleteAsync(new Uri(requestUri));

        public Task<HttpResponseMessage> DeleteAsync(Uri requestUri) => SendAsync(new HttpRequestMessage(HttpMethod.Delete, requestUri), HttpCompletionOption.ResponseContentRead);
    }
}
