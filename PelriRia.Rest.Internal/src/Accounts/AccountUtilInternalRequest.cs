/*
 * Password-reset and account utility calls: checking and using a change-password hash, fetching
 * the forgot-password hash, reporting activity and generating a user name. Values go into the
 * query string through QueryStringHelper, and the POST and PUT bodies are null.
 * ChangePasswordWithHashAsync has no result to read, so it judges success from the instance's
 * Error messages instead.
 */
using System.Linq;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{
    internal class AccountUtilInternalRequest : PelriRiaRequest, IAccountUtilInternalRequest
    {
        public AccountUtilInternalRequest(System.Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {

        }


        /// <summary>
        /// Change a password thanks to a hash that is given to the user.
        /// </summary>
        /// <returns>true if the change password succeeds, otherwise false</returns>
        public async Task<bool> ChangePasswordWithHashAsync(int accountId, string hash, string password)
        {
            var route = "api/v1/accounts/{id}/change-passwords";
            var parameters = new System.Collections.Generic.Dictionary<string, string> { { "hash", hash }, { "password", password } };

            // For account 3 the path is api/v1/accounts/3/change-passwords, followed by ? and the
            // hash and password query pair.
            route = $"{route.Replace("{id}", accountId.ToString())}?{QueryStringHelper.ToQueryString(parameters)}";

            await this.PostAsync(route, null).ConfigureAwait(false);
            // Success is read from Error after the post, so this relies on PostAsync adding a
            // message there when the request fails.
            return !this.Error.Messages.Any();

        }

        /// <summary>
        /// Used to know if a change password hash exists.
        /// </summary>
        /// <returns>true if there is such a hash, otherwise false</returns>
        public Task<bool> CheckPasswordChangeHashAsync(int accountId, string hash)
        {
            var route = "api/v1/accounts/{id}/check-password-change-hashs";
            var parameters = new System.Collections.Generic.Dictionary<string, string> { { "hash", hash } };
            route = $"{route.Replace("{id}", accountId.ToString())}?{QueryStringHelper.ToQueryString(parameters)}";
            // The hash is sent as a query parameter with no body, and the answer is read as a
            // bool.
            return this.PostWithResultAsync<bool>(route, null);

        }

        public Task<string> GetForgotPasswordHashAsync(int accountId)
        {
            var route = "api/v1/accounts/{id}/forgot-password-hash";
            route = route.Replace("{id}", accountId.ToString());
            return this.GetAsync<string>(route);
        }
        public Task ReportActivity(string activityUrl, string ip)
        {
            var route = "api/v1/accounts/activity";
            var parameters = new System.Collections.Generic.Dictionary<string, string> { { "url", activityUrl }, { "ip", ip } };
            route = $"{route}?{QueryStringHelper.ToQueryString(parameters)}";
            // Reports the visited URL and the IP as query parameters on a PUT with no body.
            return this.PutAsync(route, null);
        }

        public Task<string> GenerateRandomUserNameAsync(int length, AccountCharacters characters)
        {
            var route = "api/v1/accounts/generate-username";
            // The enum is sent as its numeric value, so a member with value 2 becomes
            // characters=2.
            var parameters = new System.Collections.Generic.Dictionary<string, string> { { "length", length.ToString() }, { "characters", ((int)characters).ToString() } };
            route = $"{route}?{QueryStringHelper.ToQueryString(parameters)}";
            return this.GetAsync<string>(route);
        }
    }
}
