/*
 * Guid-keyed overall count per DmozCategory string, with a separate long CountEmbed kept alongside
 * the count.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ViewProductByUserAndDmozCategoryTotalStat : CountTotalStat<Guid>
    {
        public string DmozCategory { get; set; }
        public long CountEmbed { get; set; }
    }
}
