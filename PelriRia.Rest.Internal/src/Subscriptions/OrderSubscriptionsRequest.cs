/*
 * Requests for subscription orders against BaseUrl, using the factory's clients and the token
 * given to the base class. One call posts an order and the other reads an order back by its order
 * id.
 */
using System;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
    /// <summary>
    /// Subscription orders on the v1 routes.
    /// </summary>
    public class OrderSubscriptionsRequest : PelriRiaRequest, IOrderSubscriptionsRequest
    {
        public OrderSubscriptionsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            this.BaseUrl = baseUrl;
        }

        public Task<ProcessSubscriptionModel> OrderSubscriptionAsync(int subscriptionId, string code, string trackingOrigin = null, string countryCode = "FR")
        {
            // The body's members take the parameter names, so renaming a parameter renames the
            // member sent.
            return PostWithResultAsync<ProcessSubscriptionModel>(InternalApiUrls.OrderSubscriptions, new { subscriptionId, code, trackingOrigin, countryCode });
        }

        public Task<OrderSubscriptionModel> OrderSubscriptionByOrderIdAsync(int orderId)
        {
            return GetAsync<OrderSubscriptionModel>(InternalApiUrls.OrderSubscriptionsByOrderId.Replace("{id}", orderId.ToString()));
        }
    }
}
