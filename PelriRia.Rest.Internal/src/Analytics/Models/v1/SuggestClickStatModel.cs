/*
 * One click event holding the model and product ids, the user address, a tracking Guid, the
 * clicked product id and an offset-aware timestamp.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class SuggestClickStatModel
    {
        public int ModelId {get;set;}
        public int ProductId {get;set;}

        public string UserAddress {get;set;}
        public Guid TrackingId {get;set;}
        public int ClickedProductId { get; set; }

        public DateTimeOffset Date {get;set;}
    }

}
