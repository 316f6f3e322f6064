/*
 * Action keyed by a Guid that records an integer product id and a rating.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class RatingProductByUserAction : ActionBase<Guid>
    {
        public int ProductId { get; set; }

        public int Rating { get; set; }
    }
}
