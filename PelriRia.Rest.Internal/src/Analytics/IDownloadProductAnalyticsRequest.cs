/*
 * Download events on products, with the same write and read shapes as comment analytics: one event
 * per call, then day, day-hour, total and current aggregate reads, the aggregate read also coming
 * in a batch form over many ids.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics {
    public interface IDownloadProductAnalyticsRequest : IPelriRiaRequest {
        Task AddDownloadProductStatAsync(int id, string userAdress, Guid trackingId, DateTimeOffset dateTime);

        Task<IEnumerable<CountDayStat<int>>> GetDownloadProductDayStatsAsync(int id, DateTime begin, DateTime end);

        Task<IEnumerable<CountDayHourStat<int>>> GetDownloadProductDayHourStatsAsync(int id, DateTime begin, DateTime end);

        Task<AggregateStat> GetCurrentDownloadProductAggregateStatAsync(int id);
        Task<IEnumerable<AggregateStat>> GetCurrentDownloadProductAggregateStatsAsync(IEnumerable<int> ids);

        Task<CountTotalStat<int>> GetDownloadProductTotalStatAsync(int id);

        /// <summary>
        /// Keyed by a tracking Guid instead of a product id, so the day stats use Guid as their
        /// type argument.
        /// </summary>
        Task<IEnumerable<CountDayStat<Guid>>> GetDownloadProductByUserDayStatsAsync(Guid trackingId, DateTime begin, DateTime end);
    }
}
