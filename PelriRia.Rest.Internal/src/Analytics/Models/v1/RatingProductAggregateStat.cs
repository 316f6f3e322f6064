/*
 * Adds three rating averages to the week, month and total counts, each held as a whole long.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class RatingProductAggregateStat : AggregateStat
    {
        public long RatingWeekAvg { get; set; }

        public long RatingMonthAvg { get; set; }

        public long RatingAvg { get; set; }
    }
}
