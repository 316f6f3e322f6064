// Stand-in for Plugin.InAppBilling.Abstractions.IInAppBilling.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.InAppBilling.Abstractions
{
    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(ItemType itemType);

        Task DisconnectAsync();

        /// <summary>The completed purchase, or null when none was made.</summary>
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string verifyPurchase);

        /// <summary>The purchases the store account owns.</summary>
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
    }
}
