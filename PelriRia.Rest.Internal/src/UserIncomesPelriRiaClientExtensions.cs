/*
 * Builds the request objects for the user-incomes service. Each of the five request types has a
 * parameterless overload that uses UserIncomesBaseUrl from the current config and delegates to the
 * overload taking a base URL. Every overload taking a base URL applies the same token rule: it
 * uses the client's token unless UserIncomesToken in config is non-empty, in which case that token
 * is sent instead.
 */
using PelriRia.Rest.Internal.Config;
using PelriRia.Rest.Internal.UserIncomes;

namespace PelriRia.Rest.Internal
{
    public static class UserIncomesPelriRiaClientExtensions
    {
        public static IUserSubscriptionIncomesRequest CreateUserSubscriptionIncomesRequest(this IPelriRiaClient client)
        {
            return CreateUserSubscriptionIncomesRequest(client, RestInternalConfig.Current.UserIncomesBaseUrl);
        }
        /// <summary>
        /// For example, with UserIncomesToken set to "svc" the request sends "svc" even if the
        /// client is logged in with another token; with it empty, the client's token is used.
        /// </summary>
        public static IUserSubscriptionIncomesRequest CreateUserSubscriptionIncomesRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.UserIncomesToken))
            {
                token = RestInternalConfig.Current.UserIncomesToken;
            }
            // Throws InvalidCastException for any client other than PelriRiaClient, because
            // ClientFactory exists only on the concrete type.
            return new UserSubscriptionIncomesRequest(baseUrl, ((PelriRiaClient) client).ClientFactory, token);
        }

        public static IUserSalesRequest CreateUserSalesRequest(this IPelriRiaClient client)
        {
            return CreateUserSalesRequest(client, RestInternalConfig.Current.UserIncomesBaseUrl);
        }
        /// <summary>
        /// Uses the same token rule and the same concrete-client cast as the subscription-incomes
        /// factory.
        /// </summary>
        public static IUserSalesRequest CreateUserSalesRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.UserIncomesToken))
            {
                token = RestInternalConfig.Current.UserIncomesToken;
            }
            return new UserSalesRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IUserPaymentsRequest CreateUserPaymentsRequest(this IPelriRiaClient client)
        {
            return CreateUserPaymentsRequest(client, RestInternalConfig.Current.UserIncomesBaseUrl);
        }
        /// <summary>
        /// Passing a custom baseUrl changes only the target host; the token is still chosen by the
        /// UserIncomesToken rule.
        /// </summary>
        public static IUserPaymentsRequest CreateUserPaymentsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.UserIncomesToken))
            {
                token = RestInternalConfig.Current.UserIncomesToken;
            }
            return new UserPaymentsRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IPaymentInfosRequest CreatePaymentInfosRequest(this IPelriRiaClient client)
        {
            return CreatePaymentInfosRequest(client, RestInternalConfig.Current.UserIncomesBaseUrl);
        }
        /// <summary>
        /// Uses the same token rule and the same concrete-client cast.
        /// </summary>
        public static IPaymentInfosRequest CreatePaymentInfosRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.UserIncomesToken))
            {
                token = RestInternalConfig.Current.UserIncomesToken;
            }
            return new PaymentInfosRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IOrangeMoneyRequest CreateOrangeMoneyRequest(this IPelriRiaClient client)
        {
            return CreateOrangeMoneyRequest(client, RestInternalConfig.Current.UserIncomesBaseUrl);
        }
        /// <summary>
        /// Creates the OrangeMoneyRequest, whose base URL and chosen token are fixed for that
        /// object's lifetime.
        /// </summary>
        public static IOrangeMoneyRequest CreateOrangeMoneyRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.UserIncomesToken))
            {
                token = RestInternalConfig.Current.UserIncomesToken;
            }
            return new OrangeMoneyRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

    }
}
