/*
 * Monthly record keyed by year, month, subscriber id and product id, carrying a long distinct-part
 * count.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ReadPartByInSubscriberAndProductMonthStat
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int SubscriberId { get; set; }
        public int ProductId { get; set; }
        public long DistinctPartCount { get; set; }
    }
}
