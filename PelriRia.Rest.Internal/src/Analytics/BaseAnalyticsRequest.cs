/*
 * Shared request helpers for the analytics clients. Each method creates a client through
 * CreateClient and disposes it when its using block ends. It fills placeholders such as {id},
 * {year}, {month} and {productId} in a relative URL, sends a GET or POST, and checks for one
 * expected status. On any other status the response goes to AddErrorsAsync, and a fallback value
 * is returned: an empty sequence, an empty dictionary, or null, depending on the method. The body
 * is read with GetObjectAsync before the client is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.Analytics
{
    /// <summary>
    /// Subclasses pass plain relative templates; all URL building and status handling lives here.
    /// </summary>
    internal class BaseAnalyticsRequest : PelriRiaRequest
    {
        /// <summary>
        /// The base constructor receives only the client factory and token; baseUrl is stored in
        /// the inherited BaseUrl property here.
        /// </summary>
        public BaseAnalyticsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            BaseUrl = baseUrl;
        }

        /// <summary>
        /// Posts one event; success is exactly 204 NoContent, and the method returns no result on
        /// either path.
        /// </summary>
        public async Task AddStatAsync(string id, object body, string url)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                // Replace changes every occurrence of "{id}"; a template without it is left as it
                // is. A null id throws NullReferenceException at id.ToString().
                url = url.Replace(@"{id}", id.ToString());
                var content = GetContent<object>(body);
                var response = await client.PostAsync(GetUri(url), content).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.NoContent)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Reads a list for one id over a time range, returning an empty sequence rather than null
        /// when the status is not 200.
        /// </summary>
        public async Task<IEnumerable<T>> GetStatsAsync<T>(string id, DateTime begin, DateTime end, string url)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                url = url.Replace("{id}", id.ToString());
                Dictionary<string, string> queryStrings = new Dictionary<string, string>
                {
                    { "begin", begin.ToString("u") },
                    { "end", end.ToString("u") }
                };
                // The template must not already contain "?", because the query string is appended
                // after a fresh "?".
                url = url + "?" + QueryStringHelper.ToQueryString(queryStrings);
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    // Callers cannot tell a failed request from a range with no data, because both
                    // give an empty sequence.
                    return Enumerable.Empty<T>();
                }
                // If the body deserializes to null, null is returned; only the failure branch
                // guarantees an empty sequence.
                return await GetObjectAsync<IEnumerable<T>>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<IEnumerable<T>> GetStatsAsync<T>(string id, int productId, string url)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                // The id and productId segments are filled in one chain; productId 7 turns
                // "{productId}" into "7".
                url = url.Replace("{id}", id.ToString()).Replace("{productId}", productId.ToString());
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<T>();
                }
                return await GetObjectAsync<IEnumerable<T>>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<IEnumerable<T>> GetStatsAsync<T>(string id, int year, int month, string url)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                // Year and month use plain int formatting with no zero padding, so month 3 becomes
                // "3", not "03".
                url = url.Replace("{id}", id.ToString()).Replace("{year}", year.ToString()).Replace("{month}", month.ToString());
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<T>();
                }
                return await GetObjectAsync<IEnumerable<T>>(response.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Same as the overload above but with no {id} segment, for routes keyed only by year and
        /// month.
        /// </summary>
        public async Task<IEnumerable<T>> GetStatsAsync<T>(int year, int month, string url)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                url = url.Replace("{year}", year.ToString()).Replace("{month}", month.ToString());
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<T>();
                }
                return await GetObjectAsync<IEnumerable<T>>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<IEnumerable<T>> GetStatsAsync<T>(string id, string url)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                url = url.Replace("{id}", id.ToString());
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<T>();
                }
                return await GetObjectAsync<IEnumerable<T>>(response.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends the ids as a POST body instead of in the URL, so the template is used unchanged,
        /// and the expected status is 200, not 204.
        /// </summary>
        public async Task<IEnumerable<T>> GetStatsAsync<T>(IEnumerable<int> ids, string url)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                var content = GetContent(ids);
                var response = await client.PostAsync(GetUri(url), content).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<T>();
                }
                return await GetObjectAsync<IEnumerable<T>>(response.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Same request as the id-list overload, but the body is read as a map keyed by int;
        /// failure gives a new empty dictionary, never null.
        /// </summary>
        public async Task<Dictionary<int, T>> GetStatsDictionaryAsync<T>(IEnumerable<int> ids, string url)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                var content = GetContent(ids);
                var response = await client.PostAsync(GetUri(url), content).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return new Dictionary<int, T>();
                }
                return await GetObjectAsync<Dictionary<int, T>>(response.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Time-range query without an id; the query string is built the same way as in the id
        /// overload.
        /// </summary>
        public async Task<IEnumerable<T>> GetStatsAsync<T>(DateTime begin, DateTime end, string url)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                Dictionary<string, string> queryStrings = new Dictionary<string, string>
                {
                    { "begin", begin.ToString("u") },
                    { "end", end.ToString("u") }
                };
                url = url + "?" + QueryStringHelper.ToQueryString(queryStrings);
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<T>();
                }
                return await GetObjectAsync<IEnumerable<T>>(response.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns null when the status is not 200, but a new T() when a 200 body deserializes to
        /// null. This is why T must be a class with a parameterless constructor.
        /// </summary>
        public async Task<T> GetStatAsync<T>(string id, string url) where T : class, new()
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                url = url.Replace("{id}", id.ToString());
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                var res = await GetObjectAsync<T>(response.Content).ConfigureAwait(false);
                return res ?? new T();
            }
        }

        public async Task<T> GetStatAsync<T>(string id, int year, int month, string url) where T : class, new()
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                // Fills {id}, {year} and {month} in sequence, with the same unpadded number
                // formatting as the list overload.
                url = url.Replace("{id}", id.ToString()).Replace("{year}", year.ToString()).Replace("{month}", month.ToString());
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                var res = await GetObjectAsync<T>(response.Content).ConfigureAwait(false);
                return res ?? new T();
            }
        }

        /// <summary>
        /// Unlike the other list overloads, failure here returns null, not an empty sequence, so
        /// callers must check for null.
        /// </summary>
        public async Task<IEnumerable<T>> GetStatsAsync<T>(string id, IEnumerable<int> ids, string url) where T : class, new()
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                url = url.Replace("{id}", id.ToString());
                var content = GetContent(ids);
                var response = await client.PostAsync(GetUri(url), content).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                return await GetObjectAsync<IEnumerable<T>>(response.Content).ConfigureAwait(false);
            }
        }
    }
}
