/*
 * Daily record for one integer item, with average position and rate as doubles and clicks and
 * impressions as integers.
 */
using System;
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class SeoStatModel
    {
        public int ItemId { get; set; }
        public double AvgPos { get; set; }
        public int SeoClicks { get; set; }
        public double SeoCTR { get; set; }
        public int SeoImp { get; set; }
        public DateTime Day { get; set; }
    }
}
