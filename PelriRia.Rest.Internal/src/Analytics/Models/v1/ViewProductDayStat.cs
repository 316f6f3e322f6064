/*
 * Integer-keyed daily count with a separate long CountEmbed figure.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ViewProductDayStat : CountDayStat<int>
    {
        public long CountEmbed { get; set; }
    }
}
