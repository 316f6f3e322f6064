/*
 * Daily record that adds three counters held as doubles: FBShare, FBClick and Tweet.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class SocialDayStat<T> : DayStat<T>
    {
        public double FBShare { get; set; }
        public double FBClick { get; set; }
        public double Tweet { get; set; }
    }
}
