/*
 * Sends product and account analytics to an HTTP statistics service and reads them back. Almost
 * every method fills an id into a relative URL template and hands it to a shared helper from
 * BaseAnalyticsRequest. Methods named Add post one event through AddStatAsync. Day and hour
 * queries go through the begin/end overload of GetStatsAsync, and totals or aggregates go through
 * GetStatAsync. The two bulk methods for social and SEO data build their POST inline, because
 * their URLs have no id.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
    /// <summary>
    /// Each call opens and disposes its own client, so an instance keeps no per-call state beyond
    /// what the constructor passes to the base classes.
    /// </summary>
    internal class AnalyticsRequest : BaseAnalyticsRequest, IAnalyticsRequest
    {
        public AnalyticsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken)
            : base(baseUrl, clientFactory, autorizationToken)
        {
        }

        #region Keywords

        public Task AddKeywordProductStatAsync(int id, string keyword, int position, DateTimeOffset dateTime)
        {
            // The anonymous object's member names are taken from the parameter names, so renaming
            // dateTime, keyword or position changes the member names passed to GetContent as the
            // request body.
            return AddStatAsync(id.ToString(), new { dateTime, keyword, position }, @"v1/products/{id}/stats/keywords");
        }

        public Task<IEnumerable<KeywordProductDayStat>> GetKeywordProductDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            // The int id becomes the {id} segment: id 42 gives
            // "v1/products/42/stats/keywords/days", and begin and end are appended as a query
            // string by the base helper.
            return GetStatsAsync<KeywordProductDayStat>(id.ToString(), begin, end, @"v1/products/{id}/stats/keywords/days");
        }

        public Task<KeywordProductTotalStat> GetKeywordProductTotalStatAsync(int id)
        {
            // This URL is the same one AddKeywordProductStatAsync posts to; here it is read with
            // GET, and the result is null when the status is not 200.
            return GetStatAsync<KeywordProductTotalStat>(id.ToString(), @"v1/products/{id}/stats/keywords");
        }

        #endregion Keywords

        #region KeywordsPosition

        public Task<IEnumerable<KeywordPositionProductDayStat>> GetKeywordAndPositionProductDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<KeywordPositionProductDayStat>(id.ToString(), begin, end, @"v1/products/{id}/stats/keywords-position/days");
        }

        #endregion KeywordsPositon

        #region Referers

        public Task AddRefererProductStatAsync(int id, string referer, DateTimeOffset dateTime)
        {
            return AddStatAsync(id.ToString(), new { dateTime, referer }, @"v1/products/{id}/stats/referers");
        }

        public Task<RefererProductTotalStat> GetRefererProductTotalStatAsync(int id)
        {
            return GetStatAsync<RefererProductTotalStat>(id.ToString(), @"v1/products/{id}/stats/referers");
        }

        public Task<RefererDomainProductTotalStat> GetRefererDomainProductTotalStatAsync(int id)
        {
            // This is a separate "referers-domain" route with its own result type, not a grouping
            // computed on the client from GetRefererProductTotalStatAsync.
            return GetStatAsync<RefererDomainProductTotalStat>(id.ToString(), @"v1/products/{id}/stats/referers-domain");
        }

        #endregion Referers

        #region Visits

        public Task<IEnumerable<VisitDayStat<int>>> GetVisitProductDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<VisitDayStat<int>>(id.ToString(), begin, end, @"v1/products/{id}/stats/visits/days");
        }

        #endregion Visits

        #region Socials

        /// <summary>
        /// Sends the whole collection in one POST instead of one request per model; nothing is
        /// returned to the caller.
        /// </summary>
        public async Task AddSocialProductStatsAsync(IEnumerable<SocialStatModel> models)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                // The route has no {id} placeholder because each model is sent as it is, so no
                // template substitution is needed.
                string url = @"v1/products/stats/socials";
                var content = GetContent(models);
                var response = await client.PostAsync(GetUri(url), content).ConfigureAwait(false);
                // Only 204 NoContent counts as success; any other status, including 200, is handed
                // to AddErrorsAsync.
                if (response.StatusCode != HttpStatusCode.NoContent)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                }
            }
        }

        public Task<IEnumerable<SocialDayStat<int>>> GetSocialProductDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<SocialDayStat<int>>(id.ToString(), begin, end, @"v1/products/{id}/stats/socials/days");
        }

        #endregion Socials

        #region Seo

        /// <summary>
        /// Same flow as AddSocialProductStatsAsync, posting the collection to the "seo" route,
        /// where again only 204 counts as success.
        /// </summary>
        public async Task AddSeoProductStatsAsync(IEnumerable<SeoStatModel> models)
        {
            using (DisposableClient dclient = CreateClient())
            {
                IJaltaRelHttpClient client = dclient.Client;
                string url = @"v1/products/stats/seo";
                var content = GetContent(models);
                var response = await client.PostAsync(GetUri(url), content).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.NoContent)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                }
            }
        }

        #endregion

        #region ViewsV1

        /// <summary>
        /// Account statistics use the same helpers as product statistics; only the "accounts"
        /// segment of the template differs.
        /// </summary>
        public Task<IEnumerable<CountDayStat<int>>> GetViewAccountDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayStat<int>>(id.ToString(), begin, end, @"v1/accounts/{id}/stats/views/days");
        }

        public Task<IEnumerable<CountDayHourStat<int>>> GetViewAccountDayHourStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayHourStat<int>>(id.ToString(), begin, end, @"v1/accounts/{id}/stats/views/hours");
        }

        public Task<CountTotalStat<int>> GetViewAccountTotalStatAsync(int id)
        {
            return GetStatAsync<CountTotalStat<int>>(id.ToString(), @"v1/accounts/{id}/stats/views");
        }

        public Task<AggregateStat> GetCurrentViewAccountAggregateStatAsync(int id)
        {
            // The "aggregates" route returns a single AggregateStat; a 200 response with a null
            // body yields a new AggregateStat rather than null.
            return GetStatAsync<AggregateStat>(id.ToString(), @"v1/accounts/{id}/stats/views/aggregates");
        }

        #endregion ViewsV1

        #region ViewsV2

        public Task AddViewAccountStatAsync(int id, string userAddress, Guid trackingId, DateTimeOffset dateTime)
        {
            // The view event carries a tracking Guid and a user address alongside the timestamp;
            // the order of members in the anonymous object is trackingId, dateTime, userAddress.
            return AddStatAsync(id.ToString(), new { trackingId, dateTime, userAddress }, @"v1/accounts/{id}/stats/views");
        }

        #endregion ViewsV2

        #region FollowsV1

        public Task<IEnumerable<CountDayStat<int>>> GetFollowAccountDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayStat<int>>(id.ToString(), begin, end, @"v1/accounts/{id}/stats/follows/days");
        }

        public Task<IEnumerable<CountDayHourStat<int>>> GetFollowAccountDayHourStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayHourStat<int>>(id.ToString(), begin, end, @"v1/accounts/{id}/stats/follows/hours");
        }

        public Task<CountTotalStat<int>> GetFollowAccountTotalStatAsync(int id)
        {
            return GetStatAsync<CountTotalStat<int>>(id.ToString(), @"v1/accounts/{id}/stats/follows");
        }

        public Task<AggregateStat> GetCurrentFollowAccountAggregateStatAsync(int id)
        {
            return GetStatAsync<AggregateStat>(id.ToString(), @"v1/accounts/{id}/stats/follows/aggregates");
        }

        #endregion FollowsV1

        #region FollowsV2

        public Task AddFollowAccountStatAsync(int id, int followerAccountId, DateTimeOffset dateTime)
        {
            // The follower's account id goes in the body, while the followed account's id fills
            // the {id} segment of the URL.
            return AddStatAsync(id.ToString(), new { followerAccountId, dateTime }, @"v1/accounts/{id}/stats/follows");
        }

        #endregion FollowsV2
    }
}
