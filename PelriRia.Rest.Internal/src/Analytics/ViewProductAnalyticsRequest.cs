/*
 * Client for product-view statistics. Most public methods turn their id into a string and pass it,
 * with a route template holding an {id} placeholder and sometimes a begin and end range, to the
 * inherited AddStatAsync, GetStatAsync or GetStatsAsync helpers. The last-views and delete calls
 * build their URL themselves instead: they replace the placeholders, send the request through a
 * client created and disposed for each call, and on a non-success status hand the response to
 * AddErrorsAsync. The class keeps no fields of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
    internal class ViewProductAnalyticsRequest : BaseAnalyticsRequest, IViewProductAnalyticsRequest
    {
        /// <summary>
        /// All three arguments go unchanged to the base class.
        /// </summary>
        public ViewProductAnalyticsRequest(
            string baseUrl,
            Func<DisposableClient> clientFactory, string autorizationToken)
            : base(baseUrl, clientFactory, autorizationToken)
        {
        }

        /// <summary>
        /// The anonymous object takes its member names from the parameter names, so renaming
        /// isEmbed, trackingId, dateTime, userAddress or countryCode also renames the members
        /// handed to AddStatAsync.
        /// </summary>
        public Task AddViewProductStatAsync(int id, string userAddress, Guid trackingId, bool isEmbed, DateTimeOffset dateTime, string countryCode)
        {
            return AddStatAsync(id.ToString(), new { isEmbed, trackingId, dateTime, userAddress, countryCode }, "v1/products/{id}/stats/views");
        }

        /// <summary>
        /// The day and hour range calls pass begin and end with the id string, and they differ only
        /// in route and result type.
        /// </summary>
        public Task<IEnumerable<ViewProductDayStat>> GetViewProductDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<ViewProductDayStat>(id.ToString(), begin, end, "v1/products/{id}/stats/views/days");
        }

        public Task<IEnumerable<ViewProductDayHourStat>> GetViewProductDayHourStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<ViewProductDayHourStat>(id.ToString(), begin, end, "v1/products/{id}/stats/views/hours");
        }

        public Task<AggregateStat> GetCurrentViewProductAggregateStatAsync(int id)
        {
            return GetStatAsync<AggregateStat>(id.ToString(), "v1/products/{id}/stats/views/aggregates");
        }

        /// <summary>
        /// Unlike the single-id calls, this one passes the whole id collection to a GetStatsAsync
        /// overload, and its route has no {id} placeholder.
        /// </summary>
        public Task<IEnumerable<AggregateStat>> GetCurrentViewProductAggregateStatsAsync(IEnumerable<int> ids)
        {
            return GetStatsAsync<AggregateStat>(ids, "v1/products/byids/stats/views/aggregates");
        }

        public Task<ViewProductTotalStat> GetViewProductTotalStatAsync(int id)
        {
            return GetStatAsync<ViewProductTotalStat>(id.ToString(), "v1/products/{id}/stats/views");
        }

        /// <summary>
        /// The owner variants reuse the per-product result types, but they put the id into the
        /// by/owners route.
        /// </summary>
        public Task<IEnumerable<ViewProductDayStat>> GetViewProductByOwnerDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<ViewProductDayStat>(id.ToString(), begin, end, "v1/products/by/owners/{id}/stats/views/days");
        }

        public Task<ViewProductTotalStat> GetViewProductByOwnerTotalStatAsync(int id)
        {
            return GetStatAsync<ViewProductTotalStat>(id.ToString(), "v1/products/by/owners/{id}/stats/views");
        }

        /// <summary>
        /// This takes a Guid and returns plain CountDayStat&lt;Guid&gt; records, whereas the
        /// overload without a tracking id returns ViewProductByUserDayStat with CountEmbed.
        /// </summary>
        public Task<IEnumerable<CountDayStat<Guid>>> GetViewProductByUserDayStatsAsync(Guid trackingId, DateTime begin, DateTime end)
        {
            return GetStatsAsync<CountDayStat<Guid>>(trackingId.ToString(), begin, end, "v1/products/by/users/{id}/stats/views/days");
        }

        public Task<AggregateStat> GetCurrentViewProductByOwnerAggregateStatAsync(int id)
        {
            return GetStatAsync<AggregateStat>(id.ToString(), "v1/products/by/owners/{id}/stats/views/aggregates");
        }

        /// <summary>
        /// Both last-views methods share this helper. It fills {id} with the Guid, adds a take
        /// query only for positive values, and reads the body only after a success status.
        /// </summary>
        private async Task<IEnumerable<ViewProductByUserAction>> GetLastViewProductByUserAsync(string url, Guid id, int take = 10)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                url = url.Replace("{id}", id.ToString());
                // With take 10 the URL becomes v1/users/<guid>/actions/last-views?take=10. A take
                // of zero or less sends no take parameter at all.
                if (take > 0)
                {
                    url = url + "?take=" + take;
                }

                var r = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                // On a failure status the caller gets an empty sequence, which is the same result
                // as a success with no views.
                if (!r.IsSuccessStatusCode)
                {
                    await AddErrorsAsync(r).ConfigureAwait(false);
                    return Enumerable.Empty<ViewProductByUserAction>();
                }

                // Awaiting here, inside the using block, keeps dclient undisposed until the body
                // has been read; returning the task without awaiting would dispose it first.
                return await GetObjectAsync<IEnumerable<ViewProductByUserAction>>(r.Content)
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Both public variants default take to 10 and differ only in their route.
        /// </summary>
        public Task<IEnumerable<ViewProductByUserAction>> GetLastViewProductByUserAsync(Guid id, int take = 10)
        {
            return GetLastViewProductByUserAsync("v1/users/{id}/actions/last-views", id, take);
        }

        public Task<IEnumerable<ViewProductByUserAction>> GetVisibleLastViewProductByUserAsync(Guid id, int take = 10)
        {
            return GetLastViewProductByUserAsync("v1/users/{id}/actions/visible-last-views", id, take);
        }

        public async Task DeleteLastViewProductByUserAsync(Guid id, int productId)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = "v1/users/{id}/actions/views/{productId}";
                // For example, productId 42 yields v1/users/<guid>/actions/views/42. A failure
                // status is only handed to AddErrorsAsync, and the method returns nothing that
                // reports it.
                url = url.Replace("{id}", id.ToString()).Replace("{productId}",productId.ToString());

                var r = await client.DeleteAsync(GetUri(url)).ConfigureAwait(false);
                if (!r.IsSuccessStatusCode)
                {
                    await AddErrorsAsync(r).ConfigureAwait(false);
                }
            }
        }

        public Task<IEnumerable<ViewProductByUserAndDmozCategoryMonthStat>> GetViewProductByUserAndDmozCategoryMonthStatsAsync(Guid trackingId, DateTime begin, DateTime end)
        {
            return GetStatsAsync<ViewProductByUserAndDmozCategoryMonthStat>(trackingId.ToString(), begin, end, "v1/products/by/users/{id}/stats/views/by/dmozcategories/months");
        }

        public Task<IEnumerable<ViewProductByUserAndDmozCategoryTotalStat>> GetViewProductByUserAndDmozCategoryTotalStatsAsync(Guid trackingId)
        {
            // The total variants take no date range and use the overload that receives only an id
            // string and a route.
            return GetStatsAsync<ViewProductByUserAndDmozCategoryTotalStat>(trackingId.ToString(), ("v1/products/by/users/{id}/stats/views/by/dmozcategories"));
        }

        public Task<IEnumerable<ViewProductByUserAndTagMonthStat>> GetViewProductByUserAndTagMonthStatsAsync(Guid trackingId, DateTime begin, DateTime end)
        {
            return GetStatsAsync<ViewProductByUserAndTagMonthStat>(trackingId.ToString(), begin, end, "v1/products/by/users/{id}/stats/views/by/tags/months");
        }

        public Task<IEnumerable<ViewProductByUserAndTagTotalStat>> GetViewProductByUserAndTagTotalStatsAsync(Guid trackingId)
        {
            return GetStatsAsync<ViewProductByUserAndTagTotalStat>(trackingId.ToString(), "v1/products/by/users/{id}/stats/views/by/tags");
        }

        public Task<IEnumerable<ViewProductByUserAndThemeMonthStat>> GetViewProductByUserAndThemeMonthStatsAsync(Guid trackingId, DateTime begin, DateTime end)
        {
            return GetStatsAsync<ViewProductByUserAndThemeMonthStat>(trackingId.ToString(), begin, end, "v1/products/by/users/{id}/stats/views/by/themes/months");
        }

        public Task<IEnumerable<ViewProductByUserAndThemeTotalStat>> GetViewProductByUserAndThemeTotalStatsAsync(Guid trackingId)
        {
            return GetStatsAsync<ViewProductByUserAndThemeTotalStat>(trackingId.ToString(), "v1/products/by/users/{id}/stats/views/by/themes");
        }

        /// <summary>
        /// No tracking id is supplied here; the route has no placeholder, and only the begin and
        /// end range is passed.
        /// </summary>
        public Task<IEnumerable<ViewProductByUserDayStat>> GetViewProductByUserDayStatsAsync(DateTime begin, DateTime end)
        {
            return GetStatsAsync<ViewProductByUserDayStat>(begin, end, "v1/products/by/users/stats/views/days");
        }
    }
}
