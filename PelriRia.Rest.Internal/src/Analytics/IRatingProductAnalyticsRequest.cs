/*
 * Declares product rating statistics as one write and several reads. The write takes a product id,
 * the user's address, a tracking Guid, an int score and a DateTimeOffset. The reads return day,
 * day-and-hour, current aggregate, total and per-tracking-id results, all keyed by product id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
	/// <summary>
	/// Contract for recording and reading product rating statistics; implementations share the
	/// IPelriRiaRequest base contract.
	/// </summary>
	public interface IRatingProductAnalyticsRequest : IPelriRiaRequest
    {
        #region Write
        /// <summary>
        /// Takes its time as a DateTimeOffset, so the offset stays with the event, whereas the
        /// range reads below take plain DateTime bounds.
        /// </summary>
        Task AddRateProductStatAsync( int id
                                    , string userAdress
                                    , System.Guid trackingId
                                    , int score
                                    , System.DateTimeOffset dateTime);
        #endregion

        #region Read
        Task<IEnumerable<RatingProductDayStat>> GetRatingProductDayStatsAsync( int id
                                                                             , System.DateTime begin
                                                                             , System.DateTime end );

        Task<IEnumerable<RatingProductDayHourStat>> GetRatingProductDayHourStatsAsync( int id
                                                                           , System.DateTime begin
                                                                           , System.DateTime end );

        Task<RatingProductAggregateStat> GetCurrentRatingProductAggregateStatAsync(int id);
        /// <summary>
        /// Batch twin of the single-id aggregate read: it takes a sequence of ids and returns a
        /// sequence of the same model.
        /// </summary>
        Task<IEnumerable<RatingProductAggregateStat>> GetCurrentRatingProductAggregateStatsAsync(IEnumerable<int> ids);

        //Total Stat
        Task<RatingProductTotalStat> GetRatingProductTotalStatAsync(int id);

        //Specific stats
        Task<RatingProductByUserAction> GetRatingProductByTrackingIdAndProductIdAsync(System.Guid trackingId, int productId);
        #endregion
    }
}
