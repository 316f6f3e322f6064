/*
 * Report downloads. Most reports come back as a Stream, the partner subscriptions report as a byte
 * array, and user views by product as a sequence of ViewProductAction. Depending on the report,
 * inputs are a year and month, a date range, an account or discount id, or a list of product ids,
 * and the MelreNix report takes none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal
{
    public interface IReportingRequest : IPelriRiaRequest
    {
        Task<Stream> GetReportingSubscriptionByYearAndMonthAsync(int year, int month);
        Task<IEnumerable<ViewProductAction>> GetReportingUserViewsByProductAndDateAsync(int productId, int brandId, DateTime startDate, DateTime endDate);
        Task<Stream> GetReportingCatalogTraficPerformanceAggregatedByOwnerReportByDateRangeAsync(DateTime startDate, DateTime endDate);
        Task<byte[]> GetSubscriptionsReportByPartnerAndDateRange(int accountId, DateTime begin, DateTime end);
        Task<Stream> GetReportingMelreNixAsync();
        Task<Stream> GetDiscountUserReportByMonthAsync(int discountId, int year, int month);
        Task<Stream> GetViewProductsReport(IEnumerable<int> productsIds);
    }
}
