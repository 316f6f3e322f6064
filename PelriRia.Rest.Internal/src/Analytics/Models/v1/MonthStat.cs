/*
 * Generic base that keys a statistic by identifier, month number and year, each held as a separate
 * integer.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class MonthStat<T>
    {
        public T RessourceIdentifier { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
