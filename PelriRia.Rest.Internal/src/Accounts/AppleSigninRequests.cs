/*
 * Authenticates a user with an Apple sign-in token against the accounts API and returns the
 * account data the server sends back. The method's arguments become the request body, which is
 * posted with a client from the base class. The reply is then read twice: its JSON body becomes
 * the result object, and two response headers supply the auth token and the new-user flag.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{
    public class AppleSigninRequests : PelriRiaRequest, IAppleSigninRequestsService
    {
        public AppleSigninRequests(Func<DisposableClient> clientFactory, string authorizeToken)
            : base(clientFactory, authorizeToken)
        { }

        public async Task<AppleSigninRequestResponse> AuthenticateWithAppleSignin(string tokenId, string countryCode, string languageCode, string userName, string email, string appleUserId)
        {
            using (var ysClient = CreateClient()) {

                HttpContent content = null;
                string requestString = "api/v1/accounts/apple/authenticate";
                Uri uri = null;

                content = GetContent(new { tokenId, userName, email, languageCode, countryCode, appleUserId });
                uri = GetUri(requestString);

                var response = await ysClient.Client.PostAsync(uri, content).ConfigureAwait(false);
                var stringResult = await response.Content.ReadAsStringAsync();

                // The body was read before this check so that a failed call can include it in the
                // message. The response goes to AddErrorsAsync before the exception is thrown.
                if (!response.IsSuccessStatusCode) {
                    var message = "An error occured while authenticating with apple. \nStatusCode: " + response.StatusCode.ToString() + "\nErrorMessage: " + response.ReasonPhrase + "\nContent: " + stringResult;
                    await AddErrorsAsync(response).ConfigureAwait(false);

                    throw new Exception(message);
                }

                var result = await GetObjectAsync<AppleSigninRequestResponse>(response.Content).ConfigureAwait(false);

                // HttpHeaders.GetValues throws when a header is absent, so a successful reply must
                // carry both of these headers.
                var enumAuth = response.Headers.GetValues("YS-AUTH");
                var newUserStr = response.Headers.GetValues("User-Is-New-Header").FirstOrDefault();

                // An empty or blank header gives false. Otherwise Convert.ToBoolean parses the
                // text case-insensitively, so "True" gives true and text that is not a boolean
                // throws.
                result.IsNewUser = string.IsNullOrWhiteSpace(newUserStr) ? false : Convert.ToBoolean(newUserStr);
                result.YsAuthToken = enumAuth.FirstOrDefault();

                return result;
            }
        }
    }
}
