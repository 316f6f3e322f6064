/*
 * Integer-keyed daily count that also carries a keyword string and an integer position.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class KeywordPositionProductDayStat : CountDayStat<int>
    {
        public string Keyword { get; set; }
        public int Position { get; set; }
    }
}
