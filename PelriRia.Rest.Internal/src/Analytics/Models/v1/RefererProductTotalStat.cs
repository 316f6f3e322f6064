/*
 * Integer-keyed total count tagged with a referer string.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class RefererProductTotalStat : CountTotalStat<int>
    {
        public string Referer { get; set; }
    }
}
