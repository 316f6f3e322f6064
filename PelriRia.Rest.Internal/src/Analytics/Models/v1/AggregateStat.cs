/*
 * Holds an integer id with week, month and total counts, all as 64-bit longs.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class AggregateStat
    {
        public int Id { get; set; }
        public long WeekCount { get; set; }
        public long MonthCount { get; set; }
        public long TotalCount { get; set; }
    }
}
