/*
 * Monthly record keyed by year, month, publisher id and product id, carrying a long count of
 * distinct parts.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ReadPartByInSubPublisherAndProductMonthStat
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int PublisherId { get; set; }
        public int ProductId { get; set; }
        public long DistinctPartCount { get; set; }
    }
}
