/*
 * Extends the week record with a 64-bit count for that identifier and week.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class CountWeekStat<T> : WeekStat<T>
    {
        public long Count { get; set; }
    }
}
