/*
 * Reads subscription definitions as v2 models against BaseUrl: all of them, one by id in the
 * route, one by name, or those whose name starts with a text. Name lookups build their query from
 * a one-entry dictionary through QueryStringHelper and append it after a question mark.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v2;

namespace PelriRia.Rest.Internal.Subscriptions
{
    /// <summary>
    /// Subscription definitions on the v2 routes; names go in the query.
    /// </summary>
    public class SubscriptionsRequest : PelriRiaRequest, ISubscriptionsRequest
    {
        public SubscriptionsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            this.BaseUrl = baseUrl;
        }

        public Task<IEnumerable<SubscriptionModelV2>> GetSubscriptionsAsync()
        {
            return GetEnumerableAsync<SubscriptionModelV2>(InternalApiUrls.SubscriptionsGetSubscriptions);
        }

        public Task<SubscriptionModelV2> GetSubscriptionByNameAsync(string name)
        {
            // A question mark is appended after the route, so the route is expected to hold no
            // query of its own.
            var parameters = new Dictionary<string, string> { { "name", name } };
            return GetAsync<SubscriptionModelV2>($"{InternalApiUrls.SubscriptionsGetSubscriptionByName}?{QueryStringHelper.ToQueryString(parameters)}");
        }

        public Task<SubscriptionModelV2> GetSubscriptionByIdAsync(int id)
        {
            return GetAsync<SubscriptionModelV2>(InternalApiUrls.SubscriptionsGetSubscriptionById.Replace("{id}", id.ToString()));
        }

        public Task<IEnumerable<SubscriptionModelV2>> GetSubscriptionByNameStartWithAsync(string name)
        {
            var parameters = new Dictionary<string, string> { { "name", name } };
            // Same query as the single-name lookup, but the answer is read as a list.
            return GetEnumerableAsync<SubscriptionModelV2>($"{InternalApiUrls.SubscriptionsGetSubscriptionByNameStartWith}?{QueryStringHelper.ToQueryString(parameters)}");
        }
    }
}
