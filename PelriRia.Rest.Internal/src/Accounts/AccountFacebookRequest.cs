/*
 * Handles Facebook sign-in against the API: looking up a Facebook user, creating or updating the
 * linked account, and exchanging a Facebook access token for an API token. AuthorizeAsync is the
 * only call that changes shared state. It pushes the new token into both the injected
 * IPelriRiaClient and this request, so both hold it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;
using PelriRia.Rest.Models.Accounts;

namespace PelriRia.Rest.Internal.Accounts
{
    internal class AccountFacebookRequest : PelriRiaRequest, IAccountFacebookRequest
    {
        /// <summary>
        /// Parent client that receives the token from AuthorizeAsync.
        /// </summary>
        private IPelriRiaClient client;

        public AccountFacebookRequest(Func<DisposableClient> clientFactory, string authorizeToken, IPelriRiaClient client)
            : base(clientFactory, authorizeToken)
        {
            this.client = client;
        }

        public Task<FacebookUser> GetFacebookUserAsync(string accessToken)
        {
            var route = "api/v1/accounts/facebook";
            var parameters = new Dictionary<string, string> { { "accessToken", accessToken } };
            route = $"{route}?{QueryStringHelper.ToQueryString(parameters)}";
            return this.GetAsync<FacebookUser>(route);
        }

        public async Task<FacebookAccountGetModel> UpdateOrCreateAccountAsync(string accessToken, string countryCode, string domainLanguageIsoCode, Guid trackingId, int? validityInHours = new int?())
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                var route = "api/v1/accounts/facebook";

                var content = this.GetContent(new { accessToken, domainLanguageIsoCode, trackingId, validityInHours, countryCode });
                var response = await client.PutAsync(this.GetUri(route), content).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    // A failed PUT is recorded through AddErrorsAsync and null is returned, so
                    // callers must check for null.
                    await this.AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }

                var model = await this.GetObjectAsync<FacebookAccountGetModel>(response.Content).ConfigureAwait(false);
                // HttpHeaders.GetValues throws InvalidOperationException when the header is
                // absent; when it is present, the first YS-AUTH value is kept on the model.
                model.YsAuthToken = response.Headers.GetValues("YS-AUTH").FirstOrDefault();
                return model;

            }
        }

        public async Task<bool> AuthorizeAsync(string accessToken, int? validityInHours = new int?())
        {
            var route = "api/v1/authorize/facebook";
            var parameters = new Dictionary<string, string> { { "accessToken", accessToken } };

            // Left out of the query when null; otherwise a value of 24, for example, is sent as
            // validityInHours=24.
            if (validityInHours.HasValue)
            {
                parameters.Add("validityInHours", validityInHours.ToString());
            }

            route = $"{route}?{QueryStringHelper.ToQueryString(parameters)}";
            var token = await this.PostWithResultAsync<string>(route, null).ConfigureAwait(false);
            // A null token ends the call here with false and leaves both tokens unchanged.
            if (token == null)
            {
                return false;
            }
            client.SetToken(token);
            this.SetToken(token);
            return token != null;

        }
    }
}
