/*
 * Monthly record keyed by year, month and publisher id, carrying a long distinct-part count.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ReadPartByInSubPublisherMonthStat
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int PublisherId { get; set; }
        public long DistinctPartCount { get; set; }
    }
}
