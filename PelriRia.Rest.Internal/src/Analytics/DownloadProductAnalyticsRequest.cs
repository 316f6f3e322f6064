/*
 * Records and queries download statistics through the BaseAnalyticsRequest helpers. Events post a
 * tracking Guid, a user address and a time. Reads return day and hour series, a current aggregate,
 * a total, or a batch of aggregates for a list of ids. One method looks up downloads for one
 * tracking Guid rather than for one product.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
    internal class DownloadProductAnalyticsRequest : BaseAnalyticsRequest, IDownloadProductAnalyticsRequest
    {
        public DownloadProductAnalyticsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken)
            : base(baseUrl, clientFactory, autorizationToken)
        {

        }

        public Task AddDownloadProductStatAsync(int id, string userAddress, Guid trackingId, DateTimeOffset dateTime)
        {
            // Posts one download event; success is exactly a 204 response.
            return AddStatAsync(id.ToString(), new { trackingId, dateTime, userAddress }, @"v1/products/{id}/stats/downloads");
        }

        public Task<IEnumerable<CountDayStat<int>>> GetDownloadProductDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayStat<int>>(id.ToString(), begin, end, @"v1/products/{id}/stats/downloads/days");
        }

        public Task<IEnumerable<CountDayHourStat<int>>> GetDownloadProductDayHourStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayHourStat<int>>(id.ToString(), begin, end, @"v1/products/{id}/stats/downloads/hours");
        }

        public Task<AggregateStat> GetCurrentDownloadProductAggregateStatAsync(int id)
        {
            return GetStatAsync<AggregateStat>(id.ToString(), @"v1/products/{id}/stats/downloads/aggregates");
        }

        public Task<IEnumerable<AggregateStat>> GetCurrentDownloadProductAggregateStatsAsync(IEnumerable<int> ids)
        {
            // Posts the ids in the body; a non-200 status gives an empty sequence.
            return GetStatsAsync<AggregateStat>(ids, @"v1/products/byids/stats/downloads/aggregates");
        }

        public Task<CountTotalStat<int>> GetDownloadProductTotalStatAsync(int id)
        {
            return GetStatAsync<CountTotalStat<int>>(id.ToString(), @"v1/products/{id}/stats/downloads");
        }

        /// <summary>
        /// The Guid fills the {id} segment in its default hyphenated form, so the same string-based
        /// helper serves Guid keys as well as int keys.
        /// </summary>
        public Task<IEnumerable<CountDayStat<Guid>>> GetDownloadProductByUserDayStatsAsync(Guid trackingId, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayStat<Guid>>(trackingId.ToString(), begin, end, @"v1/products/by/users/{id}/stats/downloads/days");
        }
    }
}
