/*
 * Monthly record keyed by year, month, tracking Guid and product id, carrying a long distinct-part
 * count.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ReadPartByUsersAndProductMonthStat
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public Guid TrackingId { get; set; }
        public int ProductId { get; set; }
        public long DistinctPartCount { get; set; }
    }
}
