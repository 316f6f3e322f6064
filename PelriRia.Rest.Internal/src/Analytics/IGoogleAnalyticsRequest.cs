/*
 * Traffic metrics: product and catalog landing-page metrics read over a date range, one day of
 * product metrics stored, and a landing-page SEO report for a date range returned as a Stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
    public interface IGoogleAnalyticsRequest : IPelriRiaRequest
    {
        Task<IEnumerable<TraficMetric>> GetProductTraficMetricAsync(DateTime begin, DateTime end);

        Task StoreProductTraficMetricForDayAsync(DateTime day);

        Task<IEnumerable<TraficMetric>> GetCatalogLandingPageTraficMetricAsync(DateTime begin, DateTime end);

        Task<Stream> GetCatalogLandingPageSeoReportAsync(DateTime begin, DateTime end);
    }
}
