/*
 * Guid-keyed overall count per integer TagId, with a separate long CountEmbed.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ViewProductByUserAndTagTotalStat : CountTotalStat<Guid>
    {
        public int TagId { get; set; }
        public long CountEmbed { get; set; }
    }
}
