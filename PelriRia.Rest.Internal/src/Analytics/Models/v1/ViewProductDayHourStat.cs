/*
 * Integer-keyed hourly count with a separate long CountEmbed figure.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ViewProductDayHourStat : CountDayHourStat<int>
    {
        public long CountEmbed { get; set; }
    }
}
