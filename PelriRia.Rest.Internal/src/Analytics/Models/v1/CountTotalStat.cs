/*
 * Pairs a typed identifier with a single 64-bit count that has no date part.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class CountTotalStat<T>
    {
        public T RessourceIdentifier { get; set; }

        public long Count { get; set; }
    }
}
