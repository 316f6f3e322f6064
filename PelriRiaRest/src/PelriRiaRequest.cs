/*
 * Shared machinery for the typed requests. Each call runs in a fixed order: CreateClient resets
 * Error and borrows a client with the headers applied, the send is made, and the result is read as
 * JSON or the failure is recorded. A failure never throws out of these helpers. A transport error
 * or a non-success status is written into Error, and the caller gets default(T) or an empty
 * sequence. Because Error is replaced at the start of every call, it only describes the most
 * recent call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelriRia.Rest
{
    /// <summary>
    /// Base of every request: builds URLs on BaseUrl, lends clients that carry the token header,
    /// speaks JSON, and records a failed call in Error instead of throwing (the call then returns
    /// the default value, or an empty sequence).
    /// </summary>
    public abstract class PelriRiaRequest : IPelriRiaRequest
    {
        /// <summary>
        /// Header name under which the token is sent.
        /// </summary>
        public const string TokenHeader = "YS-Auth";

        /// <summary>
        /// Called once per call in CreateClient. The borrowed client is disposed when that call
        /// ends.
        /// </summary>
        private readonly Func<DisposableClient> clientFactory;
        /// <summary>
        /// Set by SetHeader and copied into every client in CreateClient. The lock keeps those two
        /// steps from overlapping.
        /// </summary>
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        /// <summary>
        /// A null or empty token means no token header is sent.
        /// </summary>
        private string token;

        protected PelriRiaRequest(Func<DisposableClient> clientFactory)
            : this(clientFactory, null)
        {
        }

        protected PelriRiaRequest(Func<DisposableClient> clientFactory, string token)
        {
            this.clientFactory = clientFactory;
            this.token = token;
            // Error starts empty, so it is never null, even before the first call.
            Error = new RequestError();
        }

        /// <summary>
        /// Must be set before any call, because GetUri trims it and a null value throws
        /// NullReferenceException.
        /// </summary>
        public string BaseUrl { get; set; }

        public RequestError Error { get; private set; }

        /// <summary>
        /// A header sent with every later call of this request.
        /// </summary>
        public void SetHeader(string name, string value)
        {
            lock (headers)
                headers[name] = value;
        }

        protected string GetToken()
        {
            return token;
        }

        protected void SetToken(string token)
        {
            this.token = token;
        }

        /// <summary>
        /// Starts a call: clears Error and lends a client carrying this request's token and headers.
        /// </summary>
        protected DisposableClient CreateClient()
        {
            Error = new RequestError();
            var dclient = clientFactory();
            var defaultHeaders = dclient.Client.DefaultRequestHeaders;
            // TryAddWithoutValidation appends to an existing header rather than replacing it, so
            // the old value is removed first. This also keeps a client that the factory hands out
            // again from still sending a previous token when this request has none.
            defaultHeaders.Remove(TokenHeader);
            if (!string.IsNullOrEmpty(token))
                defaultHeaders.TryAddWithoutValidation(TokenHeader, token);
            lock (headers)
                foreach (var header in headers)
                {
                    // Custom headers are applied after the token, so a header that SetHeader named
                    // "YS-Auth" replaces the token value.
                    defaultHeaders.Remove(header.Key);
                    defaultHeaders.TryAddWithoutValidation(header.Key, header.Value);
                }
            return dclient;
        }

        protected Uri GetUri(string relPath)
        {
            // Joins with exactly one slash. For example, BaseUrl "root/" and path "/api/v1/x"
            // become "root/api/v1/x".
            return new Uri(BaseUrl.TrimEnd('/') + "/" + relPath.TrimStart('/'));
        }

        /// <summary>
        /// Records the response's status, body and messages in Error. Never throws.
        /// </summary>
        protected async Task AddErrorsAsync(HttpResponseMessage response)
        {
            // The status is stored before the body is read, so it is kept even when reading the
            // body fails.
            Error.StatusCode = (int)response.StatusCode;
            try
            {
                Error.Content = response.Content != null ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : null;
            }
            catch (Exception ex)
            {
                Error.AddMessage(ex.Message);
                return;
            }

            // For example, a body of {"message":"Not found"} gives "Not found", because the key
            // match ignores case. An empty body with status 404 and reason "Not Found" gives "404
            // Not Found".
            var messages = ReadMessages(Error.Content).ToList();
            if (messages.Count == 0)
                messages.Add($"{(int)response.StatusCode} {response.ReasonPhrase}".Trim());
            foreach (var message in messages)
                Error.AddMessage(message);
        }

        /// <summary>
        /// Message of an error body: a JSON string, the "Message" of a JSON object, or the text.
        /// </summary>
        private static IEnumerable<string> ReadMessages(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
                return Enumerable.Empty<string>();
            try
            {
                // Plain text makes Parse throw a JsonException subtype, and the catch lets the raw
                // text be used instead. The same happens for arrays and for objects without a
                // scalar "Message".
                var json = JToken.Parse(content);
                if (json.Type == JTokenType.String)
                    return new[] { (string)json };
                if (json is JObject obj && obj.GetValue("Message", StringComparison.OrdinalIgnoreCase) is JValue message)
                    return new[] { (string)message };
            }
            catch (JsonException)
            {
            }
            return new[] { content.Trim() };
        }

        protected async Task<T> GetObjectAsync<T>(HttpContent content)
        {
            var json = await content.ReadAsStringAsync().ConfigureAwait(false);
            // A blank body, such as a 204 response, gives default(T). For an int result that is 0,
            // the same value a failed call returns.
            return string.IsNullOrWhiteSpace(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        protected HttpContent GetContent<T>(T body)
        {
            return new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// JSON of the body; no content for a null body.
        /// </summary>
        private HttpContent BodyContent(object body)
        {
            // Without this null check, serializing null would send the text "null" as the body.
            return body == null ? null : GetContent(body);
        }

        protected async Task<T> GetAsync<T>(string url)
        {
            var response = await SendAsync(client => client.GetAsync(GetUri(url))).ConfigureAwait(false);
            return await ReadResultAsync<T>(response).ConfigureAwait(false);
        }

        protected async Task<IEnumerable<T>> GetEnumerableAsync<T>(string url)
        {
            // Both a failure and a JSON null come back as an empty sequence, so a caller checks
            // Error to tell them apart.
            return await GetAsync<IEnumerable<T>>(url).ConfigureAwait(false) ?? Enumerable.Empty<T>();
        }

        protected async Task<T> PostWithResultAsync<T>(string url, object body)
        {
            var response = await SendAsync(client => client.PostAsync(GetUri(url), BodyContent(body))).ConfigureAwait(false);
            return await ReadResultAsync<T>(response).ConfigureAwait(false);
        }

        protected async Task<IEnumerable<T>> PostWithEnumerableResultAsync<T>(string url, object body)
        {
            return await PostWithResultAsync<IEnumerable<T>>(url, body).ConfigureAwait(false) ?? Enumerable.Empty<T>();
        }

        protected async Task<T> PutWithResultAsync<T>(string url, object body)
        {
            var response = await SendAsync(client => client.PutAsync(GetUri(url), BodyContent(body))).ConfigureAwait(false);
            return await ReadResultAsync<T>(response).ConfigureAwait(false);
        }

        protected async Task PostAsync(string url, object body)
        {
            var response = await SendAsync(client => client.PostAsync(GetUri(url), BodyContent(body))).ConfigureAwait(false);
            // A null response means SendAsync has already recorded the failure. A success body is
            // ignored.
            if (response != null && !response.IsSuccessStatusCode)
                await AddErrorsAsync(response).ConfigureAwait(false);
        }

        protected async Task PutAsync(string url, object body)
        {
            var response = await SendAsync(client => client.PutAsync(GetUri(url), BodyContent(body))).ConfigureAwait(false);
            if (response != null && !response.IsSuccessStatusCode)
                await AddErrorsAsync(response).ConfigureAwait(false);
        }

        protected async Task DeleteAsync(string url)
        {
            var response = await SendAsync(client => client.DeleteAsync(GetUri(url))).ConfigureAwait(false);
            if (response != null && !response.IsSuccessStatusCode)
                await AddErrorsAsync(response).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends a call on a lent client. A call that can't reach the server (no connection, timeout)
        /// is recorded in Error and gives no response.
        /// </summary>
        private async Task<HttpResponseMessage> SendAsync(Func<IJaltaRelHttpClient, Task<HttpResponseMessage>> send)
        {
            using (var dclient = CreateClient())
            {
                try
                {
                    return await send(dclient.Client).ConfigureAwait(false);
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
                {
                    Error.AddMessage(ex.Message);
                    return null;
                }
            }
        }

        private async Task<T> ReadResultAsync<T>(HttpResponseMessage response)
        {
            // Null comes from SendAsync after a transport failure, which is already recorded in
            // Error.
            if (response == null)
                return default(T);
            if (!response.IsSuccessStatusCode)
            {
                await AddErrorsAsync(response).ConfigureAwait(false);
                return default(T);
            }
            return await GetObjectAsync<T>(response.Content).ConfigureAwait(false);
        }
    }
}
