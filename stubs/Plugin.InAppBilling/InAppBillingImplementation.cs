// Stand-in for Plugin.InAppBilling's InAppBillingImplementation: a store that answers unpaid.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    /// <summary>
    /// Connects, but no purchase ever completes (PurchaseAsync gives null, as when the buyer backs
    /// out) and nothing is owned (GetPurchasesAsync is empty).
    /// </summary>
    public class InAppBillingImplementation : IInAppBilling
    {
        public Task<bool> ConnectAsync(ItemType itemType) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string verifyPurchase)
            => Task.FromResult<InAppBillingPurchase>(null);

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
            => Task.FromResult(Enumerable.Empty<InAppBillingPurchase>());

        /// <summary>No store activity is ever started, so there is no result to hand on.</summary>
        public static void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }
    }
}
