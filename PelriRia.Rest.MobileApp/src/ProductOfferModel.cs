/*
 * Types a product offer, converted by the StringEnumConverter of the Tools namespace, with an
 * upper-case Description text on each kind, such as PRINT_ON_DEMAND for PrintOnDemand.
 */
using System.ComponentModel;
using System;
using Newtonsoft.Json;
using PelriRia.Rest.MobileApp.Tools;

namespace PelriRia.Rest.MobileApp.Models
{
    public class ProductOfferModel
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public ProductOfferType Type { get; set; }
    }

    public enum ProductOfferType
    {
        [Description("SUBSCRIPTION")]
        Subscription,
        [Description("RENTAL")]
        Rental,
        [Description("PURCHASE")]
        Purchase,
        [Description("FREE")]
        Free,
        [Description("PRINT_ON_DEMAND")]
        PrintOnDemand
    }
}
