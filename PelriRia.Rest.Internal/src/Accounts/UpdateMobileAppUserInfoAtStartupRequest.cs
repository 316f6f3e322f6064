/*
 * Sends mobile-app account calls to the accounts API. UpdateUserInfo PUTs the Firebase token and
 * locale, UserLogedOut sends a bodiless GET, and SendUserEmail PUTs an email and user id. Each
 * method takes a client from the base class, builds the URI with GetUri and reads the reply body
 * as a string. On a non-success status, it passes the response to AddErrorsAsync and throws an
 * Exception carrying the status, reason phrase and body. A returned bool is therefore always true,
 * and a failure shows only as an exception.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.Accounts
{
    public class UpdateMobileAppUserInfoAtStartupRequest : PelriRiaRequest, IUpdateMobileAppUserInfoAtStartupRequest
    {
        public UpdateMobileAppUserInfoAtStartupRequest(Func<DisposableClient> clientFactory, string authorizeToken)
        : base(clientFactory, authorizeToken)
        { }
        /// <summary>
        /// countryCode and languageCode default to empty strings, and they still go into the body
        /// object alongside the token.
        /// </summary>
        public async Task<bool> UpdateUserInfo(string firebaseToken, string countryCode = "", string languageCode = "")
        {
            using (var ysClient = CreateClient()) {

                HttpContent content = null;
                string requestString = "api/v1/accounts/update-mobile-user";
                Uri uri = null;

                content = GetContent(new { firebaseToken, countryCode, languageCode });
                uri = GetUri(requestString);

                // These awaits, unlike those in UserLogedOut, have no ConfigureAwait(false).
                // Continuations here resume on the caller's captured context when one exists.
                var response = await ysClient.Client.PutAsync(uri, content);
                var stringResult = await response.Content.ReadAsStringAsync();

                if (!response.IsSuccessStatusCode) {
                    var message = $"### An error occured while Initializing mobile user's info. \nStatusCode: " + response.StatusCode.ToString() + "\nErrorMessage: " + response.ReasonPhrase + "\nContent: " + stringResult;
                    await AddErrorsAsync(response);
                    throw new Exception(message);
                }
            }
            return true;
        }

        public async Task<bool> UserLogedOut()
        {
            using (var ysClient = CreateClient()) {

                string requestString = "api/v1/accounts/mobile-user-loged-out";
                Uri uri = null;

                uri = GetUri(requestString);

                // Logout sends no content: the call is a plain GET on the endpoint.
                var response = await ysClient.Client.GetAsync(uri).ConfigureAwait(false);
                var stringResult = await response.Content.ReadAsStringAsync();

                if (!response.IsSuccessStatusCode) {
                    var message = "An error occured while calling user logout for mobile app. \nStatusCode: " + response.StatusCode.ToString() + "\nErrorMessage: " + response.ReasonPhrase + "\nContent: " + stringResult;
                    await AddErrorsAsync(response).ConfigureAwait(false);

                    throw new Exception(message);
                }
            }
            return true;
        }

        public async Task<bool> SendUserEmail(string email, int userId)
        {
            using (var ysClient = CreateClient()) {

                HttpContent content = null;
                string requestString = "api/v1/accounts/send-user-email";
                Uri uri = null;

                uri = GetUri(requestString);

                // The body object's property names, email and userId, come directly from the
                // parameter names.
                content = GetContent(new { email, userId });

                var response = await ysClient.Client.PutAsync(uri, content);
                var stringResult = await response.Content.ReadAsStringAsync();

                if (!response.IsSuccessStatusCode) {
                    var message = $"### An error occured while Initializing mobile user's info. \nStatusCode: " + response.StatusCode.ToString() + "\nErrorMessage: " + response.ReasonPhrase + "\nContent: " + stringResult;
                    await AddErrorsAsync(response);
                    throw new Exception(message);
                }
            }
            return true;
        }
    }
}
