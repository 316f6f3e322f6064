/*
 * Guid-keyed daily count with a separate long CountEmbed figure.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ViewProductByUserDayStat : CountDayStat<Guid>
    {
        public long CountEmbed { get; set; }
    }
}
