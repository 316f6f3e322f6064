using PelriRia.Rest.Internal.Subscriptions;
using PelriRia.Rest.Internal.Streaming;
using PelriRia.Rest.Internal.Config;

namespace PelriRia.Rest.Internal
{
    /// <summary>
    /// Factories for subscription-side requests. Each overload without a base address reads the
    /// configured subscriptions base address; streaming reads its own streaming base address.
    /// </summary>
    public static class SusbscriptionsPelriRiaClientExtensions
    {
        public static ISubscriptionsRequest CreateSubscriptionsRequest(this IPelriRiaClient client)
        {
            return CreateSubscriptionsRequest(client, RestInternalConfig.Current.SubscriptionsBaseUrl);
        }
        /// <summary>
        /// this method allows you to change the subscritption base url for this request uniquely
        /// the old method remains to use the default base url
        /// </summary>
        public static ISubscriptionsRequest CreateSubscriptionsRequest(this IPelriRiaClient client, string baseUrl)
        {
            // The user's token is the default; a non-empty SubscriptionsToken in the configuration
            // replaces it, so a null or empty setting keeps the user's token.
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.SubscriptionsToken))
            {
                token = RestInternalConfig.Current.SubscriptionsToken;
            }
            // The hard cast means any IPelriRiaClient that is not a PelriRiaClient throws
            // InvalidCastException here, since the client factory lives only on the concrete
            // class.
            return new SubscriptionsRequest(baseUrl, ((PelriRiaClient) client).ClientFactory, token);
        }

        public static IOrderSubscriptionsRequest CreateOrderSubscriptionsRequest(this IPelriRiaClient client)
        {
            return CreateOrderSubscriptionsRequest(client, RestInternalConfig.Current.SubscriptionsBaseUrl);
        }
        /// <summary>
        /// this method allows you to change the subscritption base url for this request uniquely
        /// the old method remains to use the default base url
        /// </summary>
        public static IOrderSubscriptionsRequest CreateOrderSubscriptionsRequest(this IPelriRiaClient client, string baseUrl)
        {
            // Same token rule as the other subscription requests: a configured SubscriptionsToken
            // wins over the user's token.
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.SubscriptionsToken))
            {
                token = RestInternalConfig.Current.SubscriptionsToken;
            }
            return new OrderSubscriptionsRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IAccountSubscriptionsRequest CreateAccountSubscriptionsRequest(this IPelriRiaClient client)
        {
            return CreateAccountSubscriptionsRequest(client, RestInternalConfig.Current.SubscriptionsBaseUrl);
        }
        /// <summary>
        /// this method allows you to change the subscritption base url for this request uniquely
        /// the old method remains to use the default base url
        /// </summary>
        public static IAccountSubscriptionsRequest CreateAccountSubscriptionsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.SubscriptionsToken))
            {
                token = RestInternalConfig.Current.SubscriptionsToken;
            }
            return new AccountSubscriptionsRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IOgonePaymentRequest CreateOgonePaymentRequest(this IPelriRiaClient client)
        {
            return CreateOgonePaymentRequest(client, RestInternalConfig.Current.SubscriptionsBaseUrl);
        }
        /// <summary>
        /// this method allows you to change the subscritption base url for this request uniquely
        /// the old method remains to use the default base url
        /// </summary>
        public static IOgonePaymentRequest CreateOgonePaymentRequest(this IPelriRiaClient client, string baseUrl)
        {
            // Payment requests follow the same rule, so the service token replaces the user's
            // token whenever one is configured.
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.SubscriptionsToken))
            {
                token = RestInternalConfig.Current.SubscriptionsToken;
            }
            return new OgonePaymentRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IDiscountsRequest CreateDiscountsRequest(this IPelriRiaClient client)
        {
            return CreateDiscountsRequest(client, RestInternalConfig.Current.SubscriptionsBaseUrl);
        }
        /// <summary>
        /// this method allows you to change the subscritption base url for this request uniquely
        /// the old method remains to use the default base url
        /// </summary>
        public static IDiscountsRequest CreateDiscountsRequest(this IPelriRiaClient client, string baseUrl)
        {
            // Discounts always send the user's token; the configured SubscriptionsToken is never
            // consulted here.
            var token = client.GetToken();
            return new DiscountsRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IProductSubscriptionsRequest CreateProductSubscriptionsRequest(this IPelriRiaClient client)
        {
            return CreateProductSubscriptionsRequest(client, RestInternalConfig.Current.SubscriptionsBaseUrl);
        }
        /// <summary>
        /// this method allows you to change the subscritption base url for this request uniquely
        /// the old method remains to use the default base url
        /// </summary>
        public static IProductSubscriptionsRequest CreateProductSubscriptionsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.SubscriptionsToken))
            {
                token = RestInternalConfig.Current.SubscriptionsToken;
            }
            return new ProductSubscriptionsRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IAccountSubscriptionTrackingRequest CreateAccountSubscriptionTrackingRequest(this IPelriRiaClient client)
        {
            return CreateAccountSubscriptionTrackingRequest(client, RestInternalConfig.Current.SubscriptionsBaseUrl);
        }
        /// <summary>
        /// this method allows you to change the subscritption base url for this request uniquely
        /// the old method remains to use the default base url
        /// </summary>
        public static IAccountSubscriptionTrackingRequest CreateAccountSubscriptionTrackingRequest(this IPelriRiaClient client, string baseUrl)
        {
            // Tracking also always uses the user's token and ignores SubscriptionsToken.
            var token = client.GetToken();
            return new AccountSubscriptionTrackingRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IInAppPurchasePaymentRequest CreateInAppPurchasePaymentRequest(this IPelriRiaClient client)
        {
            return CreateInAppPurchasePaymentRequest(client, RestInternalConfig.Current.SubscriptionsBaseUrl);
        }
        /// <summary>
        /// this method allows you to change the subscritption base url for this request uniquely
        /// the old method remains to use the default base url
        /// </summary>
        public static IInAppPurchasePaymentRequest CreateInAppPurchasePaymentRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.SubscriptionsToken))
            {
                token = RestInternalConfig.Current.SubscriptionsToken;
            }
            return new InAppPurchasePaymentRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IStreamingRequest CreateStreamingRequest(this IPelriRiaClient client)
        {
            // Streaming takes its address from StreamingBaseUrl, unlike its neighbours in this
            // class.
            return CreateStreamingRequest(client, RestInternalConfig.Current.StreamingBaseUrl);
        }
        public static IStreamingRequest CreateStreamingRequest(this IPelriRiaClient client, string baseUrl)
        {
            // Although the address comes from the streaming setting, the token override is still
            // SubscriptionsToken; there is no separate streaming token.
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.SubscriptionsToken))
            {
                token = RestInternalConfig.Current.SubscriptionsToken;
            }
            return new StreamingRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }
    }
}
