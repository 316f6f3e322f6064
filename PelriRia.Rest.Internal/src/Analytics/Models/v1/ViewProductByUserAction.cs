/*
 * Action keyed by a Guid that records an integer product id and a boolean Embed flag.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ViewProductByUserAction : ActionBase<Guid>
    {
        public int ProductId { get; set; }

        public bool Embed { get; set; }
    }
}
