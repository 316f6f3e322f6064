/*
 * Declares product read-part statistics: a processing call keyed by year and month, a write that
 * takes the parts read of a product with an optional account id and a tracking Guid, and reads
 * that slice results by month and sub-publisher, subscriber, product, user or day. Several month
 * reads come in pairs, one scoped by an id and one covering all entries for the same year and
 * month.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;
using PelriRia.Rest.Internal.Analytics.Models.v2;

namespace PelriRia.Rest.Internal.Analytics
{
	public interface IReadProductAnalyticsRequest : IPelriRiaRequest
	{
		Task ProcessReadProductStatsAsync(int year, int month);

		/// <summary>
		/// With error set to true, any call that binds to this overload fails to compile, so
		/// callers must use the overload below that takes brandId and origin.
		/// </summary>
		[Obsolete("Use the new version of AddReadPartProductStatAsync with brandId and origin instead ", true)]
		Task AddReadPartProductStatAsync(int id, int? accountId, Guid trackingId, IEnumerable<ProductReadPartModel> parts);

		/// <summary>
		/// accountId is nullable and may be left out, while trackingId is a non-nullable Guid and
		/// must always be given.
		/// </summary>
		Task AddReadPartProductStatAsync(int id, int? accountId, Guid trackingId, int brandId, string origin, IEnumerable<ProductReadPartModel> parts);

		Task<ReadPartByInSubPublisherMonthStat> GetReadPartByInSubPublisherMonthStatAsync(int id, int year, int month);
		Task<IEnumerable<ReadPartByInSubPublisherMonthStat>> GetReadPartByInSubPublisherMonthStatsAsync(int year, int month);

		/// <summary>
		/// These overloads resolve by argument count: a call with two ints binds to the all-entries
		/// form below, and one with three ints binds to this id-scoped form.
		/// </summary>
		Task<IEnumerable<ReadPartByInSubPublisherAndProductMonthStat>> GetReadPartByInSubPublisherAndProductStatsAsync(int id, int year, int month);
		Task<IEnumerable<ReadPartByInSubPublisherAndProductMonthStat>> GetReadPartByInSubPublisherAndProductStatsAsync(int year, int month);

		Task<IEnumerable<ReadPartByInSubscriberAndProductMonthStat>> GetReadPartByInSubscriberAndProductStatsAsync(int year, int month);
		Task<IEnumerable<ReadPartByInSubscriberAndProductMonthStat>> GetReadPartByInSubscriberAndProductStatsAsync(int id, int year, int month);

		Task<IEnumerable<ReadPartByUsersAndProductMonthStat>> GetReadPartByUsersAndProductMonthStatsAsync(Guid tracking, int year, int month);

		Task<IEnumerable<ReadPartByUserAndProductAndPartDayStat>> GetReadPartByUsersAndProductAndPartDayStatsAsync(Guid tracking, int productId);

		Task<IEnumerable<ReadPartByUserAndProductAndPartDayStat>> GetReadPartByUserAndProductsAndPartDayStatsAsync(Guid tracking, IEnumerable<int> productIds);

		/// <summary>
		/// Unlike the month reads above, this one is bounded by a begin and end DateTime.
		/// </summary>
		Task<IEnumerable<ReadPartByProductAndUserDayStat>> GetReadPartByProductAndUserDayStatsAsync(int productId, DateTime begin, DateTime end);
	}
}
