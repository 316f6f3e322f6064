/*
 * Fetches reports and user-view data from the reporting service. Six methods take a new
 * IJaltaRelHttpClient from simpleClientFactory, add a YS-AUTH header when GetToken returns a
 * token, lift the timeout, send one GET or POST and dispose BaseClient in finally. These return
 * either a raw stream or, for the partner subscription report, a byte array. For them, a 204 skips
 * AddErrorsAsync and the body is read in every case. The user-view lookup uses CreateClient
 * instead, treats any non-success status as an error with an empty result, and parses the body
 * with GetObjectAsync.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
    internal class ReportingRequest : PelriRiaRequest, IReportingRequest
    {
        /// <summary>
        /// Yields a new client for each report call. Each one is configured and disposed within
        /// that call.
        /// </summary>
        Func<IJaltaRelHttpClient> simpleClientFactory;
        public ReportingRequest(string baseUrl, Func<DisposableClient> clientFactory, Func<IJaltaRelHttpClient> simpleClientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {
            BaseUrl = baseUrl;
            this.simpleClientFactory = simpleClientFactory;
        }
        public async Task<Stream> GetReportingSubscriptionByYearAndMonthAsync(int year, int month)
        {
            var dclient = simpleClientFactory();
            try
            {
                var client = dclient.BaseClient;
                var token = GetToken();
                // Without a token, no YS-AUTH header is sent at all.
                if (!string.IsNullOrEmpty(token))
                {
                    client.DefaultRequestHeaders.Add("YS-AUTH", token);
                }
                // Minus one millisecond is the infinite timeout. HttpClient throws
                // InvalidOperationException if Timeout changes after its first request, so it must
                // be set before GetAsync.
                client.Timeout = TimeSpan.FromMilliseconds(-1);
                var uri = "v1/reports/subscriptions/{year}/{month}";
                // {month} and {year} share no text, so the replacement order does not matter.
                // Month 7 becomes "7".
                uri = uri.Replace("{month}", month.ToString()).Replace("{year}", year.ToString());
                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);

                return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
            finally
            {
                // Runs whether the request succeeds or throws, so each call releases the client it
                // created.
                dclient.BaseClient.Dispose();
            }
        }

        public async Task<Stream> GetReportingCatalogTraficPerformanceAggregatedByOwnerReportByDateRangeAsync(DateTime startDate, DateTime endDate)
        {
            var dclient = simpleClientFactory();
            try
            {
                var client = dclient.BaseClient;
                var token = GetToken();
                if (!string.IsNullOrEmpty(token))
                {
                    client.DefaultRequestHeaders.Add("YS-AUTH", token);
                }
                client.Timeout = TimeSpan.FromMilliseconds(-1);
                var uri = "v1/reports/catalog-performance/{startDate}/{endDate}";
                // Only the date part of each bound goes into the path, and times are dropped.
                uri = uri.Replace("{startDate}", startDate.ToString("yyyy-MM-dd"));
                uri = uri.Replace("{endDate}", endDate.ToString("yyyy-MM-dd"));
                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);

                return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
            finally
            {
                dclient.BaseClient.Dispose();
            }
        }

        /// <summary>
        /// Unlike the report methods, this uses CreateClient and leaves that client's timeout as it
        /// is.
        /// </summary>
        public async Task<IEnumerable<ViewProductAction>> GetReportingUserViewsByProductAndDateAsync(int productId, int brandId, DateTime startDate, DateTime endDate)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var token = GetToken();
                // The Contains check leaves an existing YS-AUTH header alone, so a client that
                // already carries one does not get a second value.
                if (!string.IsNullOrEmpty(token)
                    && !client.DefaultRequestHeaders.Contains("YS-AUTH"))
                {
                    client.DefaultRequestHeaders.Add("YS-AUTH", token);
                }
                var uri = "v1/users/product/last-views/{productId}/{brandId}/{startDate}/{endDate}";
                uri = uri.Replace("{startDate}", startDate.ToString("yyyy-MM-dd"))
                         .Replace("{endDate}", endDate.ToString("yyyy-MM-dd"))
                         .Replace("{brandId}", brandId.ToString())
                         .Replace("{productId}", productId.ToString());
                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                // Any non-2xx status is passed to AddErrorsAsync and yields an empty sequence
                // rather than null.
                if (!response.IsSuccessStatusCode)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<ViewProductAction>();
                }

                return await GetObjectAsync<IEnumerable<ViewProductAction>>(response.Content).ConfigureAwait(false);
            }
        }
        public async Task<byte[]> GetSubscriptionsReportByPartnerAndDateRange(int accountId, DateTime begin, DateTime end)
        {
            var dclient = simpleClientFactory();
            try
            {
                var client = dclient.BaseClient;
                var token = GetToken();
                if (!string.IsNullOrEmpty(token))
                {
                    client.DefaultRequestHeaders.Add("YS-AUTH", token);
                }
                client.Timeout = TimeSpan.FromMilliseconds(-1);
                var uri = "v1/reports/partnerSubscriptionReport/{accountId}/{begin}/{end}";
                // Bounds use the compact yyyyMMddHHmmss form, 14 digits with no separators. A time
                // of 09:05:07 contributes 090507.
                uri = uri.Replace("{begin}", begin.ToString("yyyyMMddHHmmss"))
                         .Replace("{end}", end.ToString("yyyyMMddHHmmss"))
                         .Replace("{accountId}", accountId.ToString());

                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);

                // The whole body is buffered into a byte array rather than returned as a stream.
                return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            finally
            {
                dclient.BaseClient.Dispose();
            }
        }

        public async Task<Stream> GetReportingMelreNixAsync()
        {
            var dclient = simpleClientFactory();
            try
            {
                var client = dclient.BaseClient;
                var token = GetToken();
                if (!string.IsNullOrEmpty(token))
                {
                    client.DefaultRequestHeaders.Add("YS-AUTH", token);
                }
                client.Timeout = TimeSpan.FromMilliseconds(-1);
                // Fixed route with no parameters, so nothing is substituted.
                var uri = "v1/reports/melrenix";

                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);

                return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
            finally
            {
                dclient.BaseClient.Dispose();
            }
        }

        public async Task<Stream> GetDiscountUserReportByMonthAsync(int discountId, int year, int month)
        {
            var dclient = simpleClientFactory();
            try
            {
                var client = dclient.BaseClient;
                var token = GetToken();
                if (!string.IsNullOrEmpty(token))
                {
                    client.DefaultRequestHeaders.Add("YS-AUTH", token);
                }
                client.Timeout = TimeSpan.FromMilliseconds(-1);
                var uri = "v1/reports/user-reading/byDiscount/{discountId}/{year}/{month}";
                // Each placeholder is distinct, and the numbers are written without padding.
                uri = uri.Replace("{discountId}", discountId.ToString())
                            .Replace("{year}", year.ToString())
                            .Replace("{month}", month.ToString());

                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);

                return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
            finally
            {
                dclient.BaseClient.Dispose();
            }
        }

        public async Task<Stream> GetViewProductsReport(IEnumerable<int> productsIds)
        {
            var dclient = simpleClientFactory();
            try
            {
                var client = dclient.BaseClient;
                var token = GetToken();
                if (!string.IsNullOrEmpty(token))
                {
                    client.DefaultRequestHeaders.Add("YS-AUTH", token);
                }
                client.Timeout = TimeSpan.FromMilliseconds(-1);
                var uri = "v1/reports/view-product/byProducts";

                // The product ids travel in the request body built by GetContent, which is why
                // this report is a POST.
                var content = GetContent(productsIds);

                var response = await client.PostAsync(GetUri(uri), content).ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);

                return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
            finally
            {
                dclient.BaseClient.Dispose();
            }
        }

    }
}
