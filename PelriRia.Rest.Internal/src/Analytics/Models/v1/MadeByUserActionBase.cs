/*
 * Abstract action base that adds a user address string and a tracking Guid to the inherited
 * identifier and date.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public abstract class MadeByUserActionBase<T> :ActionBase<T>
    {
        protected MadeByUserActionBase()
        {
        }

        public string UserAddress { get; set; }

        public Guid TrackingId { get; set; }
    }
}
