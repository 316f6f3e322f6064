/*
 * Daily record for one product, part number and tracking Guid, holding an integer count and an
 * integer seconds value.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ReadPartByProductAndUserDayStat
    {
        public int ProductId { get; set; }
        public DateTime Day { get; set; }
        public int Part { get; set; }
        public Guid TrackingId { get; set; }
        public int Count { get; set; }
        public int Second { get; set; }
    }
}
