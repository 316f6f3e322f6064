/*
 * Records and reads product and account analytics. Product stats cover search keywords with
 * positions, referers, visits and social shares, and account stats cover views and follows. Write
 * methods take a DateTimeOffset for the event time, batch writes take sequences of models, and
 * range reads take plain DateTime begin and end values. Reads return per-day, per-day-and-hour,
 * total or current aggregate figures.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics {
   public interface IAnalyticsRequest : IPelriRiaRequest {

        Task AddKeywordProductStatAsync(int id, string keyword, int position, DateTimeOffset dateTime);
        Task AddRefererProductStatAsync(int id, string referer, DateTimeOffset dateTime);
        Task AddSocialProductStatsAsync(IEnumerable<SocialStatModel> models);
        Task AddSeoProductStatsAsync(IEnumerable<SeoStatModel> models);
        Task AddViewAccountStatAsync(int id, string userAdress, Guid trackingId, DateTimeOffset dateTime);
        Task AddFollowAccountStatAsync(int id, int followerAccountId, DateTimeOffset dateTime);

        Task<IEnumerable<KeywordProductDayStat>> GetKeywordProductDayStatsAsync(int id, DateTime begin, DateTime end);

        Task<KeywordProductTotalStat> GetKeywordProductTotalStatAsync(int id);

        Task<IEnumerable<KeywordPositionProductDayStat>> GetKeywordAndPositionProductDayStatsAsync(int id, DateTime begin, DateTime end);

        Task<RefererProductTotalStat> GetRefererProductTotalStatAsync(int id);

        Task<RefererDomainProductTotalStat> GetRefererDomainProductTotalStatAsync(int id);

        /// <summary>
        /// The int type argument matches the int id passed in, just as the download contract uses
        /// Guid for its tracking-id variant.
        /// </summary>
        Task<IEnumerable<VisitDayStat<int>>> GetVisitProductDayStatsAsync(int id, DateTime begin, DateTime end);

        Task<IEnumerable<SocialDayStat<int>>> GetSocialProductDayStatsAsync(int id, DateTime begin, DateTime end);

        Task<IEnumerable<CountDayStat<int>>> GetViewAccountDayStatsAsync(int id, DateTime begin, DateTime end);

        Task<IEnumerable<CountDayHourStat<int>>> GetViewAccountDayHourStatsAsync(int id, DateTime begin, DateTime end);
        Task<CountTotalStat<int>> GetViewAccountTotalStatAsync(int id);
        Task<AggregateStat> GetCurrentViewAccountAggregateStatAsync(int id);

        /// <summary>
        /// Follow stats expose the same four read shapes as view stats: day, day-hour, total and
        /// current aggregate.
        /// </summary>
        Task<IEnumerable<CountDayStat<int>>> GetFollowAccountDayStatsAsync(int id, DateTime begin, DateTime end);

        Task<IEnumerable<CountDayHourStat<int>>> GetFollowAccountDayHourStatsAsync(int id, DateTime begin, DateTime end);
        Task<CountTotalStat<int>> GetFollowAccountTotalStatAsync(int id);
        Task<AggregateStat> GetCurrentFollowAccountAggregateStatAsync(int id);
    }
}
