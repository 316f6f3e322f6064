/*
 * Queries the v1 discount endpoints to check a discount code against a subscription and to ask
 * whether a discount is paid by a partner. The code check returns false when the status is not
 * 200.
 */
using System;
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.Subscriptions
{
    public class DiscountsRequest : PelriRiaRequest, IDiscountsRequest
    {
        public DiscountsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            this.BaseUrl = baseUrl;
        }

        public async Task<bool> IsCodeValidAsync(string code, int subscriptionId)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                // Both placeholders are filled by Replace, so code SPRING with subscriptionId 3
                // gives v1/discounts/is-code-valid?code=SPRING&subscriptionId=3, with the code
                // inserted exactly as given.
                var url = $"v1/discounts/is-code-valid?code={{code}}&subscriptionId={{subscriptionId}}".Replace("{code}", code).Replace("{subscriptionId}", subscriptionId.ToString());
                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);

                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return false;
                }
                return await GetObjectAsync<bool>(response.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// This method delegates to the base GetAsync helper. Failure handling here is whatever
        /// that helper does, rather than the explicit false of IsCodeValidAsync.
        /// </summary>
        public Task<bool> IsPayedByPartnerAsync(int id)
        {
            var url = $"/v1/discounts/{{id}}/is-payed-by-partner".Replace("{id}", id.ToString());

            return GetAsync<bool>(url);
        }
    }
}
