/*
 * Has the same fields as the per-product-and-user daily read record, except that its Guid is named
 * RessourceIdentifier instead of TrackingId.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ReadPartByUserAndProductAndPartDayStat
    {
        public int ProductId { get; set; }
        public int Part { get; set; }
        public int Second { get; set; }
        public int Count { get; set; }
        public Guid RessourceIdentifier { get; set; }
        public DateTime Day { get; set; }
    }
}
