/*
 * Comment events on products: recording one event per call with a user address, tracking Guid and
 * time, and reading counts per day, per day and hour, in total, or as current aggregates.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models;
using PelriRia.Rest.Internal.Analytics.Models.v1;
using i = PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics {
    public interface ICommentProductAnalyticsRequest : IPelriRiaRequest {
        Task AddCommentProductStatAsync(int id, string userAdress, Guid trackingId, DateTimeOffset dateTime);

        Task<IEnumerable<CountDayStat<int>>> GetCommentProductDayStatsAsync(int id, DateTime begin, DateTime end);

        Task<IEnumerable<CountDayHourStat<int>>> GetCommentProductDayHourStatsAsync(int id, DateTime begin, DateTime end);

        Task<AggregateStat> GetCurrentCommentProductAggregateStatAsync(int id);
        /// <summary>
        /// Batch form of the aggregate read, taking a sequence of product ids and returning a
        /// sequence of aggregates.
        /// </summary>
        Task<IEnumerable<AggregateStat>> GetCurrentCommentProductAggregateStatsAsync(IEnumerable<int> ids);

        Task<CountTotalStat<int>> GetCommentProductTotalStatAsync(int id);
    }
}
