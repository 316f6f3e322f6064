/*
 * Groups four aggregate records for view, comment, download and rating. The constructor fills each
 * one with a new empty instance, so a freshly built object has no null members and every count
 * starts at zero.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class AggregateAllStat
    {
        public AggregateAllStat()
        {
            View = new AggregateStat();
            Comment = new AggregateStat();
            Download = new AggregateStat();
            Rating = new RatingProductAggregateStat();
        }

        public AggregateStat View { get; set; }

        public AggregateStat Comment { get; set; }

        public AggregateStat Download { get; set; }

        public RatingProductAggregateStat Rating { get; set; }
    }
}
