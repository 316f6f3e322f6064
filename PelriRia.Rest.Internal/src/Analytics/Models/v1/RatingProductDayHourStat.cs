/*
 * Hourly count keyed by an integer id, plus a long sum of ratings.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class RatingProductDayHourStat : CountDayHourStat<int>
    {
        public long RatingSum { get; set; }
    }
}
