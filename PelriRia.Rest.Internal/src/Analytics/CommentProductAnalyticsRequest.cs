/*
 * Records and queries comment statistics for products through the BaseAnalyticsRequest helpers.
 * The single event write posts a tracking Guid, a user address and a time. Reads cover day and
 * hour series, a current aggregate and a total. A batch method posts a list of product ids and
 * gets back one aggregate sequence.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
    internal class CommentProductAnalyticsRequest : BaseAnalyticsRequest, ICommentProductAnalyticsRequest
    {
        public CommentProductAnalyticsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken)
            : base(baseUrl, clientFactory, autorizationToken)
        {

        }

        public Task AddCommentProductStatAsync(int id, string userAddress, Guid trackingId, DateTimeOffset dateTime)
        {
            // Success is a 204 response; the body's member names follow the anonymous object's
            // names.
            return AddStatAsync(id.ToString(), new { trackingId, dateTime, userAddress }, @"v1/products/{id}/stats/comments");
        }

        public Task<IEnumerable<CountDayStat<int>>> GetCommentProductDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayStat<int>>(id.ToString(), begin, end, @"v1/products/{id}/stats/comments/days");
        }

        public Task<IEnumerable<CountDayHourStat<int>>> GetCommentProductDayHourStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayHourStat<int>>(id.ToString(), begin, end, @"v1/products/{id}/stats/comments/hours");
        }

        public Task<AggregateStat> GetCurrentCommentProductAggregateStatAsync(int id)
        {
            // Returns null if the status is not 200, and an empty AggregateStat if the body is
            // null.
            return GetStatAsync<AggregateStat>(id.ToString(), @"v1/products/{id}/stats/comments/aggregates");
        }

        public Task<CountTotalStat<int>> GetCommentProductTotalStatAsync(int id)
        {
            return GetStatAsync<CountTotalStat<int>>(id.ToString(), @"v1/products/{id}/stats/comments");
        }

        public Task<IEnumerable<AggregateStat>> GetCurrentCommentProductAggregateStatsAsync(IEnumerable<int> ids)
        {
            // The ids go in a POST body, and the result is an empty sequence when the status is
            // not 200.
            return GetStatsAsync<AggregateStat>(ids, @"v1/products/byids/stats/comments/aggregates");
        }        
    }
}
