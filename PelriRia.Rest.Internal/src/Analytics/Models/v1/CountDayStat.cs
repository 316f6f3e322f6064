/*
 * Extends the day record with a 64-bit count for that identifier and day.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class CountDayStat<T> : DayStat<T>
    {
        public long Count { get; set; }
    }
}
