/*
 * Pairs an integer model id with a single-precision float score.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class SuggestPerformanceStatModel
    {
        public float Score { get; set; }
        public int ModelId { get; set; }
       
    }
}
