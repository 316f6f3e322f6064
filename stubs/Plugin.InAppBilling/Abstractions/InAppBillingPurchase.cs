// Stand-in for Plugin.InAppBilling.Abstractions.InAppBillingPurchase: a store purchase.
using System;

namespace Plugin.InAppBilling.Abstractions
{
    public class InAppBillingPurchase
    {
        public string Id { get; set; }

        public string PurchaseToken { get; set; }

        /// <summary>The developer payload given to PurchaseAsync.</summary>
        public string Payload { get; set; }

        public DateTime TransactionDateUtc { get; set; }
    }
}
