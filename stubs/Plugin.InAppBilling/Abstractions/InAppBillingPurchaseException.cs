// Stand-in for Plugin.InAppBilling.Abstractions.InAppBillingPurchaseException.
using System;

namespace Plugin.InAppBilling.Abstractions
{
    public class InAppBillingPurchaseException : Exception
    {
        /// <summary>
        /// The message here is the error's name, where the plugin's constructor sets a fixed text.
        /// </summary>
        public InAppBillingPurchaseException(PurchaseError error) : base(error.ToString())
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }
}
