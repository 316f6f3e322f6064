/*
 * Integer-keyed total count tagged with the keyword string it applies to.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class KeywordProductTotalStat : CountTotalStat<int>
    {
        public string Keyword { get; set; }
    }
}
