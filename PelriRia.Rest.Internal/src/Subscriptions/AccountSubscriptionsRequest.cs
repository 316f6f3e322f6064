/*
 * Wraps the v2 account-subscription endpoints: listing, lookup by id or by account, expiration
 * dates, summaries, and the reactivate, unsubscribe and update-groups actions. Every method opens
 * its own client from CreateClient inside a using block, builds a relative path, sends one request
 * through GetUri, and on failure passes the response to AddErrorsAsync. The reads treat only
 * status 200 as success and otherwise fall back to null or an empty sequence. The PUT actions
 * accept any 2xx status and return nothing. Bodies are deserialized with GetObjectAsync while the
 * client is still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;
using PelriRia.Rest.Internal.Subscriptions.Models.v2;

namespace PelriRia.Rest.Internal.Subscriptions
{
    internal class AccountSubscriptionsRequest : PelriRiaRequest, IAccountSubscriptionsRequest
    {
        public AccountSubscriptionsRequest(string baseUrl, Func<DisposableClient> clientFactory, string autorizationToken) : base(clientFactory, autorizationToken)
        {
            this.BaseUrl = baseUrl;
        }


        /// <summary>
        /// Sends a PUT with no body to the reactivate path. Any 2xx status counts as success,
        /// anything else goes to AddErrorsAsync, and no result is returned either way.
        /// </summary>
        public async Task ReactivateAsync(int id)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"v2/account-subscriptions/{{id}}/reactivate".Replace("{id}", id.ToString());
                var response = await client.PutAsync(GetUri(url), null).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Pages through subscriptions with skip and take, which default to 0 and 50 and travel as
        /// query parameters rather than path segments.
        /// </summary>
        public async Task<IEnumerable<AccountSubscriptionModelV2>> GetAccountSubscriptionsAsync(int skip = 0, int take = 50)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"v2/account-subscriptions";
                var parameters = new Dictionary<string, string>
                {
                    {"skip", skip.ToString()},
                    {"take", take.ToString()}
                };
                // QueryStringHelper turns the dictionary into the text appended after the question
                // mark; skip 100 and take 50 give a query carrying the values 100 and 50 under the
                // keys skip and take.
                url = url + "?" + QueryStringHelper.ToQueryString(parameters);

                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                // Only 200 counts as success here, so another 2xx code such as 204 is also handed
                // to AddErrorsAsync and, if that call returns, gives an empty sequence rather than
                // null.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<AccountSubscriptionModelV2>();
                }
                // Awaiting inside the using block keeps the client alive until the body has been
                // read and deserialized; a non-async version returning the bare task would let the
                // client be disposed before the read finished.
                return await GetObjectAsync<IEnumerable<AccountSubscriptionModelV2>>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<AccountSubscriptionModelV2> GetAccountSubscriptionByIdAsync(int id)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"v2/account-subscriptions/{{id}}".Replace("{id}", id.ToString());

                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    // After AddErrorsAsync, a failed lookup gives null, so callers cannot tell the
                    // kind of failure from the return value alone.
                    return null;
                }
                return await GetObjectAsync<AccountSubscriptionModelV2>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<IEnumerable<AccountSubscriptionModelV2>> GetCurrentAccountSubscriptionsAsync()
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                // This is the same path as GetAccountSubscriptionsByAccountIdAsync minus the id
                // segment; no account id is sent.
                var url = $"v2/account-subscriptions/by/accounts";

                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<AccountSubscriptionModelV2>();
                }
                return await GetObjectAsync<IEnumerable<AccountSubscriptionModelV2>>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<IEnumerable<AccountSubscriptionModelV2>> GetAccountSubscriptionsByAccountIdAsync(int id)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"v2/account-subscriptions/by/accounts/{{id}}".Replace("{id}", id.ToString());

                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return Enumerable.Empty<AccountSubscriptionModelV2>();
                }
                return await GetObjectAsync<IEnumerable<AccountSubscriptionModelV2>>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<DateTime?> GetCurrentAccountSubscriptionExpirationDateAsync()
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"v2/account-subscriptions/by/accounts/expiration-dates";

                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                // The body is read as a nullable DateTime, so a null result can mean either a
                // failed request or a null value read from a successful response.
                return await GetObjectAsync<DateTime?>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<DateTime?> GetCurrentAccountSubscriptionExpirationDateByAccountIdAsync(int id)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"v2/account-subscriptions/by/accounts/{{id}}/expiration-dates".Replace("{id}", id.ToString());

                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                return await GetObjectAsync<DateTime?>(response.Content).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Unsubscribes through a PUT with no body; force and origin travel in the query string
        /// rather than the path.
        /// </summary>
        public async Task Unsubscribe(int id, bool force = false, string origin = null)
        {
            using (var dclient = CreateClient())

            {
                var client = dclient.Client;

                var url = $"v2/account-subscriptions/{{id}}/unsubscribe".Replace("{id}", id.ToString());
                // force is written with bool.ToString, so it is sent as True or False with a
                // capital letter; origin defaults to null and is passed to QueryStringHelper as
                // given.
                var parameters = new Dictionary<string, string>
                {
                    {"force", force.ToString()},
                    {"origin", origin}
                };
                url = url + "?" + QueryStringHelper.ToQueryString(parameters);

                HttpResponseMessage response = await client.PutAsync(GetUri(url), null).ConfigureAwait(false);

                // As with the other PUT actions, any 2xx status counts as success and failures
                // surface only through AddErrorsAsync.
                if (!response.IsSuccessStatusCode)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Triggers the update-groups action for one subscription with an empty PUT and returns
        /// nothing.
        /// </summary>
        public async Task UpdateGroups(int id)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"v2/account-subscriptions/{{id}}/update-groups".Replace("{id}", id.ToString());
                var response = await client.PutAsync(GetUri(url), null).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Fetches the current summary with no account id in the path; any non-200 status gives
        /// null after AddErrorsAsync.
        /// </summary>
        public async Task<AccountSubscriptionSummaryModel> GetCurrentAccountSubscriptionSummaryAsync()
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                var url = $"v2/account-subscriptions/by/accounts/summaries/current";

                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                return await GetObjectAsync<AccountSubscriptionSummaryModel>(response.Content).ConfigureAwait(false);
            }
        }

        public async Task<AccountSubscriptionSummaryModel> GetCurrentAccountSubscriptionSummaryByAccountIdAsync(int id)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;
                // id 12 gives v2/account-subscriptions/by/accounts/12/summaries/current.
                var url = $"v2/account-subscriptions/by/accounts/{{id}}/summaries/current".Replace("{id}", id.ToString());

                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }
                return await GetObjectAsync<AccountSubscriptionSummaryModel>(response.Content).ConfigureAwait(false);
            }
        }


    }
}
