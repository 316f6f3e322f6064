/*
 * One event that ties a model id and a product id to a user address, a tracking Guid and an
 * offset-aware date.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class SuggestStatModel
    {
        public int ModelId {get;set;}
        public int ProductId {get;set;}

        public string UserAddress {get;set;}
        public Guid TrackingId {get;set;}

        public DateTimeOffset Date {get;set;}
    }

}
