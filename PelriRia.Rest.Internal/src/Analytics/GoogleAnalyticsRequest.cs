/*
 * Calls the analytics service's Google Analytics endpoints for products and catalog landing pages.
 * Three GET calls send a begin/end range as query parameters, and one POST asks the service to
 * store metrics for a single day. Each method opens a client from CreateClient inside a using
 * block, builds a relative path, resolves it through GetUri and sends the request. Any status
 * other than 204 No Content is passed to AddErrorsAsync. The GET methods then read the body either
 * way, as TraficMetric items through GetObjectAsync or as a raw stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
    internal class GoogleAnalyticsRequest : PelriRiaRequest, IGoogleAnalyticsRequest
    {
        public GoogleAnalyticsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken)
           : base(clientFactory, autorizationToken)
        {
            BaseUrl = baseUrl;
        }
        public async Task<IEnumerable<TraficMetric>> GetProductTraficMetricAsync(DateTime begin, DateTime end)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var uri = "v1/products/ga";
                // The custom format copies T and Z as literal characters, so the DateTime is
                // written as it is with no UTC conversion. A local 14:30 value still ends in
                // 14:30:00Z.
                uri = uri + "?" + QueryStringHelper.ToQueryString(new Dictionary<string, string>
                {
                    {"begin", begin.ToString("yyyy-MM-ddTHH:mm:ssZ")},
                    {"end", end.ToString("yyyy-MM-ddTHH:mm:ssZ")}
                });

                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                // A 204 skips AddErrorsAsync. Every other status, 200 included, goes through it,
                // and the body is read afterwards in both cases.
                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);

                return await GetObjectAsync<IEnumerable<TraficMetric>>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task StoreProductTraficMetricForDayAsync(DateTime day)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var uri = "v1/products/ga/{day}";
                // Only the date part is kept, so any time of day on the argument is dropped. The
                // POST carries no body.
                uri = uri.Replace("{day}", day.ToString("yyyy-MM-dd"));

                var response = await client.PostAsync(GetUri(uri), null).ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);
            }
        }

        public async Task<IEnumerable<TraficMetric>> GetCatalogLandingPageTraficMetricAsync(DateTime begin, DateTime end)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var uri = "v1/catalog-lp/ga";
                // Same range encoding as the product metrics call, sent to the catalog landing
                // page route instead.
                uri = uri + "?" + QueryStringHelper.ToQueryString(new Dictionary<string, string>
                {
                    {"begin", begin.ToString("yyyy-MM-ddTHH:mm:ssZ")},
                    {"end", end.ToString("yyyy-MM-ddTHH:mm:ssZ")}
                });

                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);

                return await GetObjectAsync<IEnumerable<TraficMetric>>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<Stream> GetCatalogLandingPageSeoReportAsync(DateTime begin, DateTime end)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var uri = "v1/catalog-lp/ga/seo-report";
                uri = uri + "?" + QueryStringHelper.ToQueryString(new Dictionary<string, string>
                {
                    {"begin", begin.ToString("yyyy-MM-ddTHH:mm:ssZ")},
                    {"end", end.ToString("yyyy-MM-ddTHH:mm:ssZ")}
                });

                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);

                // The report body is returned as an unparsed stream, not through GetObjectAsync.
                return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
        }
    }
}
