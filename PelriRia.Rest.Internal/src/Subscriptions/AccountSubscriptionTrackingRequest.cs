/*
 * Reads and posts tracking records for an account subscription through the v1 REST endpoints. Each
 * method builds a relative URL by putting the subscription or tracking id into a path template. It
 * then hands that URL to a shared helper of the base request class and returns the helper's task
 * directly, without awaiting it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
    public class AccountSubscriptionTrackingRequest : PelriRiaRequest, IAccountSubscriptionTrackingRequest
    {
        public AccountSubscriptionTrackingRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            this.BaseUrl = baseUrl;
        }


        public Task<AccountSubscriptionTrackingModel> GetLastByAccountSubscriptionIdAsync(int id)
        {
            // The doubled braces make the interpolated string keep a literal {id}, which Replace
            // then swaps for the number; id 42 gives v1/account-subscriptions/42/trackings/last.
            var url = $"v1/account-subscriptions/{{id}}/trackings/last".Replace("{id}", id.ToString());

            return GetAsync<AccountSubscriptionTrackingModel>(url);
        }

        public Task<IEnumerable<AccountSubscriptionTrackingModel>> GetByAccountSubscriptionIdAsync(int id)
        {
            var url = $"v1/account-subscriptions/{{id}}/trackings".Replace("{id}", id.ToString());

            return GetEnumerableAsync<AccountSubscriptionTrackingModel>(url);
        }

        public Task<AccountSubscriptionTrackingModel> GetByIdAsync(int id)
        {
            // Here id is a tracking id, not a subscription id, since the path has no subscription
            // segment before trackings.
            var url = $"v1/account-subscriptions/trackings/{{id}}".Replace("{id}", id.ToString());

            return GetAsync<AccountSubscriptionTrackingModel>(url);
        }

        public Task PostAsync(int id, AccountSubscriptionTrackingInputModel input)
        {
            var url = $"v1/account-subscriptions/{{id}}/trackings".Replace("{id}", id.ToString());

            return PostAsync(url, input);
        }
    }
}
