/*
 * Generic base that keys a statistic by identifier, week number and year.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class WeekStat<T>
    {
        public T RessourceIdentifier { get; set; }
        public int Week { get; set; }
        public int Year { get; set; }
    }
}
