/*
 * Posts in-app purchase data to the v1 payment endpoints and returns the deserialized answer. The
 * receipt-based calls send the receipt string as the request body, while the Google Play calls
 * send a GooglePlayPurchaseInputModel. The two pay calls also put an id in the path. Every method
 * hands the URL and body to the base PostWithResultAsync and returns its task unawaited, so errors
 * and failure results follow that helper.
 */
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;
using PelriRia.Rest.Internal.Subscriptions.Models.v2;

namespace PelriRia.Rest.Internal.Subscriptions
{
    public class InAppPurchasePaymentRequest : PelriRiaRequest, IInAppPurchasePaymentRequest
    {
        public InAppPurchasePaymentRequest(string baseUrl, System.Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            this.BaseUrl = baseUrl;
        }
        public Task<InAppPurchasePayModel> PayAsync(int id, string receipt)
        {
            // id 5 gives v1/payments/in-app-purchase/5; the receipt goes in the body, not the URL.
            var url = $"v1/payments/in-app-purchase/{{id}}".Replace("{id}", id.ToString());

            return this.PostWithResultAsync<InAppPurchasePayModel>(url, receipt);
        }

        public Task<ReceiptStatus> StatusAsync(string receipt)
        {
            var url = $"v1/payments/in-app-purchase/receipt-status";

            return this.PostWithResultAsync<ReceiptStatus>(url, receipt);
        }

        public Task<InAppPurchaseReceiptInfoModel> InfosAsync(string receipt)
        {
            var url = $"v1/payments/in-app-purchase/receipt-infos";

            return this.PostWithResultAsync<InAppPurchaseReceiptInfoModel>(url, receipt);
        }

        public Task<SubscriptionModelV2> CorrespondingSubscriptionsAsync(string receipt)
        {
            var url = $"v1/payments/in-app-purchase/corresponding-subscriptions";

            return this.PostWithResultAsync<SubscriptionModelV2>(url, receipt);
        }

        public Task<GooglePlayPaymentStatusModel> GooglePlayStatusAsync(GooglePlayPurchaseInputModel input)
        {
            // Although it only reads payment status, this is a POST whose body is the Google Play
            // input model.
            var url = $"v1/payments/googleplay/purchase-infos";

            return this.PostWithResultAsync<GooglePlayPaymentStatusModel>(url, input);
        }

        public Task<GooglePlayPayOutputModel> GooglePlayPayAsync(int id, GooglePlayPurchaseInputModel input)
        {
            var url = $"v1/payments/googleplay/{{id}}".Replace("{id}", id.ToString());

            return this.PostWithResultAsync<GooglePlayPayOutputModel>(url, input);
        }
    }
}
