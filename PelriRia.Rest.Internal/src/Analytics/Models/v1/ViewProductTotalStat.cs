/*
 * Integer-keyed overall count with a separate long CountEmbed figure.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ViewProductTotalStat : CountTotalStat<int>
    {
        public long CountEmbed { get; set; }
    }
}
