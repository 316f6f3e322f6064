/*
 * Calls account endpoints on the internal service URL: a logout GET, a PUT of startup data
 * (Firebase token, country and language), and a PUT of the user's email and id. Each call builds
 * its own HttpClient with the access token in a YS-AUTH header and disposes it when done. Every
 * response goes through one check that throws on any non-success status.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.Rest.MobileApp;

namespace PelriRia.MobileApp.Business.Services.Implementations
{
    public class UserAPIInitializerService : IUserAPIInitializerService
    {
        private readonly IMobileAppRequest _mobileAppRequest;

        public UserAPIInitializerService(IMobileAppRequest mobileAppRequest)
        {
            _mobileAppRequest = mobileAppRequest;
        }

        /// <summary>
        /// These paths are appended to Config.GetInternalServiceUrl() by plain concatenation, so a
        /// base ending in a slash would give a doubled slash before v1.
        /// </summary>
        public const string SendUserEmailEndPoint = "/v1/accounts/sendUserEmail";
        public const string AppLogoutFromAPIEndPoint = "/v1/accounts/logout";

        public UserAPIInitializerService(string apiUrl, string logoutUrl)
        {
        }

        public async Task CallLogoutOnApi(string accessToken)
        {
            using (HttpClient client = GetHttpClient(accessToken))
            {
                var url = Config.GetInternalServiceUrl() + AppLogoutFromAPIEndPoint;

                var result = await client.GetAsync(url);

                await HandleError(result);
            }
        }

        public async Task SendInitData(string countryCode, string firebaseToken, string langugeCode, string accessToken)
        {
            string urlEndpoint = "/v1/accounts/updateMobileUserInfo";

            // Anonymous object serialized by Json.NET; its property names, including UsedLangauge,
            // become the JSON keys exactly as written.
            string body = JsonConvert.SerializeObject(new
            {
                FirebaseToken = firebaseToken,
                CountryCode = countryCode,
                UsedLangauge = langugeCode
            });

            var url = Config.GetInternalServiceUrl() + urlEndpoint;

            using (HttpClient client = GetHttpClient(accessToken))
            {
                var result = await client.PutAsync(url, new StringContent(body, System.Text.Encoding.UTF8, "application/json"));

                await HandleError(result);
            }
        }

        private HttpClient GetHttpClient(string accessToken)
        {
            var client = new HttpClient();
            // The token is sent as the raw header value, with no scheme prefix.
            client.DefaultRequestHeaders.Add("YS-AUTH", accessToken);
            return client;
        }

        private async Task HandleError(HttpResponseMessage result)
        {
            // The body is read before the status check so it can go into the exception message; on
            // success it is discarded.
            var resp = await result.Content.ReadAsStringAsync();


            if (!result.IsSuccessStatusCode)
            {
                // The message includes the status code, the response body and the reason phrase,
                // and callers receive a plain System.Exception.
                throw new System.Exception($"Couldn't Send firebase token and initialization user data to API at startup, HTTPStatus Code: {result.StatusCode}\nWithMessage: {resp}\n{result.ReasonPhrase}");
            }
        }

        public async Task SendUserEmail(string userEmail, int userId, string token)
        {
            string body = JsonConvert.SerializeObject(new
            {
                Email = userEmail,
                UserId = userId
            });

            var url = Config.GetInternalServiceUrl() + SendUserEmailEndPoint;

            using (HttpClient client = GetHttpClient(token))
            {
                var result = await client.PutAsync(url, new StringContent(body, System.Text.Encoding.UTF8, "application/json"));

                await HandleError(result);
            }
        }
    }
}
