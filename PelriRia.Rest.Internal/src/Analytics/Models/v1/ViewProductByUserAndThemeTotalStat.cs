/*
 * Guid-keyed overall count per integer ThemeId, with a separate long CountEmbed.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ViewProductByUserAndThemeTotalStat : CountTotalStat<Guid>
    {
        public int ThemeId { get; set; }
        public long CountEmbed { get; set; }
    }
}
