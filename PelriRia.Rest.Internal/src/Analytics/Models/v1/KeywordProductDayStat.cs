/*
 * Integer-keyed daily count tagged with the keyword string it applies to.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class KeywordProductDayStat : CountDayStat<int>
    {
        public string Keyword { get; set; }
    }
}
