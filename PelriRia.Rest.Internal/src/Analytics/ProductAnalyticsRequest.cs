/*
 * Typed wrappers over BaseAnalyticsRequest for product statistics, split into general stats,
 * ratings and read-part tracking. Most methods only choose a route template and a result type.
 * They hand their arguments to a GetStatAsync, GetStatsAsync, GetStatsDictionaryAsync or
 * AddStatAsync overload whose argument shape (single id, id list, date range, year and month)
 * matches the template's placeholders. Integer and Guid ids are turned into strings first. Two
 * methods build the request inline with CreateClient, GetUri and AddErrorsAsync: a rating lookup
 * that returns null on any non-200 status, and a body-less POST that triggers processing of a
 * month's read statistics.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models;
using PelriRia.Rest.Internal.Analytics.Models.v1;
using PelriRia.Rest.Internal.Analytics.Models.v2;

namespace PelriRia.Rest.Internal.Analytics
{
    internal class ProductAnalyticsRequest : BaseAnalyticsRequest, IProductAnalyticsRequest
    {
        public ProductAnalyticsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken)
            : base(baseUrl, clientFactory, autorizationToken)
        {
        }

        /// <summary>
        /// The single-id reads differ only in route and result type. The id fills the {id}
        /// placeholder through GetStatAsync.
        /// </summary>
        public Task<AggregateAllStat> GetAllAggregatesStatAsync(int id)
        {
            return GetStatAsync<AggregateAllStat>(id.ToString(), "v1/products/{id}/stats/all/aggregates");
        }
        public Task<ProductAllTotalStat> GetAllTotalStatAsync(int id)
        {
            return GetStatAsync<ProductAllTotalStat>(id.ToString(), "v1/products/{id}/stats/all");
        }
        /// <summary>
        /// The v2 route returns ProductStatsModel rather than the v1 aggregate and total types.
        /// </summary>
        public Task<ProductStatsModel> GetProductStatsV2Async(int id)
        {
            return GetStatAsync<ProductStatsModel>(id.ToString(), "v2/products/{id}/stats");
        }

        /// <summary>
        /// Overload on an id list: the ids go to GetStatsDictionaryAsync, and the reply comes back
        /// as a Dictionary keyed by int rather than as a list.
        /// </summary>
        public Task<Dictionary<int, ProductStatsModel>> GetProductStatsV2Async(IEnumerable<int> ids)
        {
            return GetStatsDictionaryAsync<ProductStatsModel>(ids,  "v2/products/byids/stats");
        }

    }

    /// <summary>
    /// Rating statistics: one write of a user's score, plus reads by day, by hour, as aggregates
    /// and as totals.
    /// </summary>
    internal class RatingProductAnalyticsRequest : BaseAnalyticsRequest, IRatingProductAnalyticsRequest
    {
        public RatingProductAnalyticsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken)
           : base(baseUrl, clientFactory, autorizationToken)
        {
        }

        public Task AddRateProductStatAsync(int id, string userAddress, Guid trackingId, int score, DateTimeOffset dateTime)
        {
            // The anonymous type's property names (TrackingId, DateTime, UserAddress, Score)
            // define the payload shape. Renaming one changes what AddStatAsync is given to send.
            return AddStatAsync(id.ToString(), new { TrackingId = trackingId, DateTime = dateTime, UserAddress = userAddress, Score = score },
                "v1/products/{id}/stats/ratings");
        }

        public Task<IEnumerable<RatingProductDayStat>> GetRatingProductDayStatsAsync(int id, DateTime begin, DateTime end)
        {
            // Begin and end go to the date-range overload of GetStatsAsync, and the id fills {id}.
            return GetStatsAsync<RatingProductDayStat>(id.ToString(), begin, end,
                "v1/products/{id}/stats/ratings/days");
        }

        public Task<IEnumerable<RatingProductDayHourStat>> GetRatingProductDayHourStatsAsync(int id, DateTime begin, DateTime end)
        {
            return GetStatsAsync<RatingProductDayHourStat>(id.ToString(), begin, end,
                "v1/products/{id}/stats/ratings/hours");
        }

        public Task<RatingProductAggregateStat> GetCurrentRatingProductAggregateStatAsync(int id)
        {
            return GetStatAsync<RatingProductAggregateStat>(id.ToString(), "v1/products/{id}/stats/ratings/aggregates");
        }

        /// <summary>
        /// Batch form: the id list goes to the IEnumerable&lt;int&gt; overload on the byids route,
        /// which has no {id} segment.
        /// </summary>
        public Task<IEnumerable<RatingProductAggregateStat>> GetCurrentRatingProductAggregateStatsAsync(IEnumerable<int> ids)
        {
            return GetStatsAsync<RatingProductAggregateStat>(ids, "v1/products/byids/stats/ratings/aggregates");
        }

        public Task<RatingProductTotalStat> GetRatingProductTotalStatAsync(int id)
        {
            return GetStatAsync<RatingProductTotalStat>(id.ToString(), "v1/products/{id}/stats/ratings");
        }

        public async Task<RatingProductByUserAction> GetRatingProductByTrackingIdAndProductIdAsync(Guid id, int productId)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var uri = "v1/users/{id}/actions/ratings/products/{productId}";
                // {id} is replaced first. This cannot touch {productId}, whose opening brace is
                // followed by p, and Replace matches case-sensitively.
                uri = uri.Replace("{id}", id.ToString())
                         .Replace("{productId}", productId.ToString());
                var response = await client.GetAsync(GetUri(uri)).ConfigureAwait(false);

                // Only 200 OK counts as found. Any other status, 204 included, is passed to
                // AddErrorsAsync and null is returned, so callers must handle null.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }

                return await GetObjectAsync<RatingProductByUserAction>(response.Content).ConfigureAwait(false);
            }
        }


    }

    internal class ReadProductAnalyticsRequest : BaseAnalyticsRequest, IReadProductAnalyticsRequest
    {
        public ReadProductAnalyticsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken)
            : base(baseUrl, clientFactory, autorizationToken)
        {
        }

        /// <summary>
        /// Asks the service to process one month's read statistics. The POST has no body, and 204
        /// is the only status that skips AddErrorsAsync.
        /// </summary>
        public async Task ProcessReadProductStatsAsync(int year, int month)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var uri = "v1/products/stats/reads/{year}/{month}";
                // Numbers are not zero-padded, so month 3 becomes "3", not "03".
                uri = uri.Replace("{year}", year.ToString()).Replace("{month}", month.ToString());
                var response = await client.PostAsync(GetUri(uri), null).ConfigureAwait(false);

                if (response.StatusCode != System.Net.HttpStatusCode.NoContent)
                    await AddErrorsAsync(response).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Posts to the same v2 route as the next overload, but this payload carries no BrandId or
        /// Origin.
        /// </summary>
        public Task AddReadPartProductStatAsync(int id, int? accountId, Guid trackingId, IEnumerable<ProductReadPartModel> parts)
        {
            return AddStatAsync(id.ToString(),
                new
                {
                    TrackingId = trackingId,
                    AccountId = accountId,
                    Parts = parts
                }, "v2/products/{id}/stats/read-parts");
        }

        /// <summary>
        /// Same route as the previous overload, with BrandId and Origin added to the payload.
        /// </summary>
        public Task AddReadPartProductStatAsync(int id, int? accountId, Guid trackingId, int brandId, string origin, IEnumerable<ProductReadPartModel> parts)
        {
            return AddStatAsync(id.ToString(),
                new
                {
                    TrackingId = trackingId,
                    AccountId = accountId,
                    BrandId = brandId,
                    Origin = origin,
                    Parts = parts
                }, "v2/products/{id}/stats/read-parts");
        }

        public Task<ReadPartByInSubPublisherMonthStat> GetReadPartByInSubPublisherMonthStatAsync(int id, int year, int month)
        {
            // The single-publisher form passes the id plus year and month. The next method drops
            // the id and uses the all-publishers route.
            return GetStatAsync<ReadPartByInSubPublisherMonthStat>(id.ToString(), year, month, "v1/products/by/publishers/{id}/stats/aggregate-read-parts/months/{year}/{month}");
        }

        public Task<IEnumerable<ReadPartByInSubPublisherMonthStat>> GetReadPartByInSubPublisherMonthStatsAsync(int year, int month)
        {
            return GetStatsAsync<ReadPartByInSubPublisherMonthStat>(year, month, "v1/products/by/publishers/stats/aggregate-read-parts/months/{year}/{month}");
        }

        public Task<IEnumerable<ReadPartByInSubPublisherAndProductMonthStat>> GetReadPartByInSubPublisherAndProductStatsAsync(int id, int year, int month)
        {
            return GetStatsAsync<ReadPartByInSubPublisherAndProductMonthStat>(id.ToString(), year, month, "v1/products/by/publishers/{id}/products/stats/aggregate-read-parts/months/{year}/{month}");
        }
        public Task<IEnumerable<ReadPartByInSubPublisherAndProductMonthStat>> GetReadPartByInSubPublisherAndProductStatsAsync(int year, int month)
        {
            return GetStatsAsync<ReadPartByInSubPublisherAndProductMonthStat>(year, month, "v1/products/by/publishers/products/stats/aggregate-read-parts/months/{year}/{month}");
        }
        public Task<IEnumerable<ReadPartByInSubscriberAndProductMonthStat>> GetReadPartByInSubscriberAndProductStatsAsync(int year, int month)
        {
            return GetStatsAsync<ReadPartByInSubscriberAndProductMonthStat>(year, month, "v1/products/by/subscribers/products/stats/aggregate-read-parts/months/{year}/{month}");
        }
        public Task<IEnumerable<ReadPartByInSubscriberAndProductMonthStat>> GetReadPartByInSubscriberAndProductStatsAsync(int id, int year, int month)
        {
            return GetStatsAsync<ReadPartByInSubscriberAndProductMonthStat>(id.ToString(), year, month, "v1/products/by/subscribers/{id}/products/stats/aggregate-read-parts/months/{year}/{month}");
        }

        public Task<IEnumerable<ReadPartByUsersAndProductMonthStat>> GetReadPartByUsersAndProductMonthStatsAsync(Guid tracking, int year, int month)
        {
            // The tracking Guid fills {id} in its default hyphenated lowercase form: 32 hex digits
            // grouped 8-4-4-4-12.
            return GetStatsAsync<ReadPartByUsersAndProductMonthStat>(tracking.ToString(), year, month, "v1/products/by/users/users/{id}/stats/aggregate-read-parts/months/{year}/{month}");
        }

        public Task<IEnumerable<ReadPartByUserAndProductAndPartDayStat>> GetReadPartByUsersAndProductAndPartDayStatsAsync(Guid tracking, int productId)
        {
            // The product id is passed separately and matches the {productId} placeholder.
            return GetStatsAsync<ReadPartByUserAndProductAndPartDayStat>(tracking.ToString(), productId, "v1/products/by/users/{id}/stats/read-parts/{productId}");
        }

        public Task<IEnumerable<ReadPartByUserAndProductAndPartDayStat>> GetReadPartByUserAndProductsAndPartDayStatsAsync(Guid tracking, IEnumerable<int> productIds)
        {
            // Multi-product variant: the product ids go to the GetStatsAsync overload that takes a
            // collection, not a single path value.
            return GetStatsAsync<ReadPartByUserAndProductAndPartDayStat>(tracking.ToString(), productIds, "v1/products/by/users/{id}/stats/read-parts/products");
        }

        public Task<IEnumerable<ReadPartByProductAndUserDayStat>> GetReadPartByProductAndUserDayStatsAsync(int productId, DateTime begin, DateTime end)
        {
            // Here the product id fills {id`}`, and begin and end give the date range.
            return GetStatsAsync<ReadPartByProductAndUserDayStat>(productId.ToString(), begin, end, "v1/products/by/users/products/{id}/stats/read-parts");
        }
    }
}
