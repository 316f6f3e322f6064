/*
 * Client for the subscription endpoints. It posts purchase data to paths relative to BaseUrl and
 * returns the server's pay model. It does this through PelriRiaRequest's PostWithResultAsync, with
 * the authorize token handed to the base class.
 */
using System.Net;
using System.Threading.Tasks;
using PelriRia.Rest;

namespace PelriRia.MobileApp.Business.Accounts.Subscription.Concretes
{
    public class InAppSubscriptionRequest : PelriRiaRequest, IInAppSubscriptionRequest
    {
        public InAppSubscriptionRequest(string baseUrl, System.Func<DisposableClient> clientFactory, string authorizeToken)
            : base(clientFactory, authorizeToken)
        {
            this.BaseUrl = baseUrl;
        }

        public async Task<InAppPurchasePayModel> CreateSubscriptionWithReceiptAsync(string itunesId, string receipt)
        {
            
            // The iTunes id is URL-encoded so characters such as & or spaces cannot break the
            // query string.
            var url = "v1/subscriptions/in-app-purchase?itunesId=" + WebUtility.UrlEncode(itunesId);
            return await PostWithResultAsync<InAppPurchasePayModel>(url, receipt);
        }

        public async Task<GooglePlayPayModel> CreateSubscriptionGooglePlayAsync(SaveInAppSubscription saveInAppSubscription)
        {
            var url = "v1/subscriptions/googleplay/subscribe";
            return await PostWithResultAsync<GooglePlayPayModel>(url, saveInAppSubscription);
        }
    }
}
