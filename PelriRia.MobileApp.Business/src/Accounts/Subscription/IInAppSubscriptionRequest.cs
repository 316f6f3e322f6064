/*
 * Extends the base REST request with calls that create a subscription from an iTunes receipt or
 * from a saved Google Play purchase, each returning its own store-specific model.
 */
namespace PelriRia.MobileApp.Business.Accounts.Subscription
{
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Subscription.Concretes;
using PelriRia.Rest;

public interface IInAppSubscriptionRequest : IPelriRiaRequest
{
    Task<InAppPurchasePayModel> CreateSubscriptionWithReceiptAsync(string itunesId, string receipt);

    Task<GooglePlayPayModel> CreateSubscriptionGooglePlayAsync(SaveInAppSubscription saveInAppSubscription);
}
}
