/*
 * Declares how product views are recorded and queried. One write takes a view with its address,
 * tracking Guid, embed flag, time and country code. The reads return day, day-and-hour, aggregate
 * and total statistics per product, per owner and per tracking id. Per-user reads also list recent
 * views, with a delete for one entry, and give month and total breakdowns by category, tag and
 * theme.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
	public interface IViewProductAnalyticsRequest : IPelriRiaRequest
	{
		#region Write
		/// <summary>
		/// The embed flag and country code are passed with each view, and the rating write takes
		/// neither.
		/// </summary>
		Task AddViewProductStatAsync( int id
									, string userAdress
									, System.Guid trackingId
									, bool isEmbed
									, System.DateTimeOffset dateTime
									, string countryCode );
		#endregion

		#region Read
		Task<IEnumerable<ViewProductDayStat>> GetViewProductDayStatsAsync( int id
									 , System.DateTime begin
									 , System.DateTime end );
		Task<IEnumerable<ViewProductDayHourStat>> GetViewProductDayHourStatsAsync( int id
									   , System.DateTime begin
									   , System.DateTime end );
		Task<AggregateStat> GetCurrentViewProductAggregateStatAsync( int id );
		Task<IEnumerable<AggregateStat>> GetCurrentViewProductAggregateStatsAsync(IEnumerable<int> ids);
		Task<ViewProductTotalStat> GetViewProductTotalStatAsync( int id );
		/// <summary>
		/// Takes an int id and returns the same stat types as the product reads, so nothing in the
		/// signature distinguishes an owner id from a product id.
		/// </summary>
		Task<IEnumerable<ViewProductDayStat>> GetViewProductByOwnerDayStatsAsync( int id
									 , System.DateTime begin
									 , System.DateTime end );
		Task<ViewProductTotalStat> GetViewProductByOwnerTotalStatAsync( int id );
		Task<IEnumerable<CountDayStat<System.Guid>>> GetViewProductByUserDayStatsAsync( System.Guid trackingId
										 , System.DateTime begin
										 , System.DateTime end );
		Task<AggregateStat> GetCurrentViewProductByOwnerAggregateStatAsync( int id );

		/// <summary>
		/// take defaults to 10 when omitted; the Visible variant below has the same shape and
		/// default.
		/// </summary>
		Task<IEnumerable<ViewProductByUserAction>> GetLastViewProductByUserAsync( System.Guid trackingId, int take = 10);
		Task<IEnumerable<ViewProductByUserAction>> GetVisibleLastViewProductByUserAsync(System.Guid trackingId, int take = 10);

		Task DeleteLastViewProductByUserAsync( System.Guid trackingId, int productId );

		Task<IEnumerable<ViewProductByUserAndDmozCategoryMonthStat>> GetViewProductByUserAndDmozCategoryMonthStatsAsync( System.Guid trackingId, System.DateTime begin, System.DateTime end );
		Task<IEnumerable<ViewProductByUserAndDmozCategoryTotalStat>> GetViewProductByUserAndDmozCategoryTotalStatsAsync( System.Guid trackingId );
		Task<IEnumerable<ViewProductByUserAndTagMonthStat>> GetViewProductByUserAndTagMonthStatsAsync( System.Guid trackingId
																				  , System.DateTime begin
																				  , System.DateTime end );
		Task<IEnumerable<ViewProductByUserAndTagTotalStat>> GetViewProductByUserAndTagTotalStatsAsync( System.Guid trackingId );
		Task<IEnumerable<ViewProductByUserAndThemeMonthStat>> GetViewProductByUserAndThemeMonthStatsAsync( System.Guid trackingId
																				 , System.DateTime begin
																				 , System.DateTime end );
		Task<IEnumerable<ViewProductByUserAndThemeTotalStat>> GetViewProductByUserAndThemeTotalStatsAsync( System.Guid trackingId );
		/// <summary>
		/// Shares its name with the tracking-keyed read above but takes no tracking id, and returns
		/// ViewProductByUserDayStat instead of CountDayStat of Guid.
		/// </summary>
		Task<IEnumerable<ViewProductByUserDayStat>> GetViewProductByUserDayStatsAsync( System.DateTime begin, System.DateTime end );

		#endregion
	}
}
