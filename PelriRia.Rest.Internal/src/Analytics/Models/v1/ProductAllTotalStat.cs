/*
 * Bundles per-product total records for comments, views, downloads and ratings. Nothing
 * initializes them, so each one starts as null.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ProductAllTotalStat
    {
        public CountTotalStat<int> Comment { get; set; }

        public ViewProductTotalStat View { get; set; }

        public CountTotalStat<int> Download { get; set; }

        public RatingProductTotalStat Rating { get; set; }
    }
}
