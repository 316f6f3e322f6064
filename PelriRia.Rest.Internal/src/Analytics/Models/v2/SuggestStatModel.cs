/*
 * A single suggestion event carrying a user address, a tracking Guid and a timestamp, with a
 * sequence of model-id and product-id pairs rather than one pair per record.
 */
using System;
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Analytics.Models.v2
{
    public class ProductSuggestStatModel {
        public int ModelId { get; set; }
        public int ProductId { get; set; }
    }
    
    public class SuggestStatModel
    {
        public string UserAddress {get;set;}
        public Guid TrackingId {get;set;}
        public DateTimeOffset Date {get;set;}
        public IEnumerable<ProductSuggestStatModel> Products {get;set;}
    }

}
