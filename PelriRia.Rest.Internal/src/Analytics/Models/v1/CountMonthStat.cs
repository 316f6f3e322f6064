/*
 * Extends the month record with a 64-bit count for that identifier and month.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class CountMonthStat<T> : MonthStat<T>
    {
        public long Count { get; set; }
    }
}
