/*
 * Implements the mobile app calls on top of the PelriRiaRequest base, which supplies the client
 * factory, path resolution, JSON get, put, post and delete helpers, and an Error property. Each
 * method fills a MobileAppApiUrls template and hands it to a base helper, except sign-in and v1
 * account creation, which drive the client from CreateClient themselves. PelriRiaClientExtensions
 * builds a request from an existing client's factory and token. Account calls return a
 * CreateAccountResult holding either the account or the field validation errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PelriRia.Rest.MobileApp.Models;
using PelriRia.Rest.Models;
using PelriRia.Rest.Models.Accounts;

namespace PelriRia.Rest.MobileApp
{
    public static class PelriRiaClientExtensions
    {
        /// <summary>
        /// Casts to the concrete PelriRiaClient to reach its client factory, so any other
        /// IPelriRiaClient implementation throws InvalidCastException; the request starts with the
        /// client's current token.
        /// </summary>
        public static IMobileAppRequest CreateMobileAppRequest(this IPelriRiaClient client, string baseUrl)
        {
            return new MobileAppRequest(baseUrl, ((PelriRiaClient)client).ClientFactory,client.GetToken());
        }
    }

    internal class MobileAppRequest : PelriRiaRequest, IMobileAppRequest
    {
        public const string TokenName = "YS-Auth";

        /// <summary>
        /// Passes factory and token to the base class, then stores the base URL that request paths
        /// are resolved against.
        /// </summary>
        public MobileAppRequest(string baseUrl, Func<DisposableClient> clientFactory, string authorizeToken)
            : base(clientFactory, authorizeToken)
        {
            BaseUrl = baseUrl;
        }

        /// <summary>
        /// Builds the query appended to a v1 account-creation path. With no code and
        /// createSubscription true it returns an empty string, so not even the country is sent.
        /// Otherwise each non-empty value is escaped and followed by '&amp;', and
        /// createSubscription comes last. Example: country "FR", no code, false gives
        /// "?countryCode=FR&amp;createSubscription=False".
        /// </summary>
        public static string GetCreateAccountUrlParams(string countryCode, string code, bool createSubscription)
        {
            // A whitespace-only code counts as missing here, yet with createSubscription false it
            // passes the IsNullOrEmpty check below and is still sent.
            if (String.IsNullOrWhiteSpace(code) && createSubscription)
            {
                return string.Empty;
            }

            var builder = new System.Text.StringBuilder("?");

            if (!String.IsNullOrEmpty(countryCode))
            {
                builder.AppendFormat("countryCode={0}&", Uri.EscapeDataString(countryCode));
            }

            if (!String.IsNullOrEmpty(code))
            {
                builder.AppendFormat("code={0}&", Uri.EscapeDataString(code));
            }

            // Closes the query, so no trailing '&' remains; a bool formats as True or False.
            builder.AppendFormat("createSubscription={0}", createSubscription);

            return builder.ToString();
        }

        /// <summary>
        /// Signs in with a GET carrying the escaped credentials. On a non-success status the
        /// response errors go to AddErrorsAsync and null is returned, so callers must check for
        /// null; otherwise the body is parsed as the account.
        /// </summary>
        public async Task<MobileAccountModel> SignInAsync(string userName, string password)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;

                // Uri.EscapeDataString throws ArgumentNullException on null, so both arguments
                // must be set.
                var url = MobileAppApiUrls.SignIn
                     .Replace("{username}", Uri.EscapeDataString(userName))
                     .Replace("{password}", Uri.EscapeDataString(password));

                var response = await client.GetAsync(GetUri(url)).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    await AddErrorsAsync(response).ConfigureAwait(false);
                    return null;
                }

                var account = await GetObjectAsync<MobileAccountModel>(response.Content).ConfigureAwait(false);

                return account;
            }
        }

        /// <summary>
        /// Signs in or creates an account from a Facebook access token through
        /// CreateAccountAndSignin with PUT, reading the reply as MobileFacebookAccount and mapping
        /// it to MobileAccountModel.
        /// </summary>
        public async Task<CreateAccountResult> SignInWithFacebookAsync(string accessToken, string countryCode, string code = null, bool createSubscription = true)
        {
            // Takes the first avatar URL; no avatar list gives an empty string, an empty list
            // gives null from FirstOrDefault.
            Func<MobileFacebookAccount, MobileAccountModel> modelMapper = m => new MobileAccountModel()
            {
                Email = m.Email,
                Id = m.Id,
                ImageUrl = m.AvatarUrls != null ? m.AvatarUrls.Select(u => u.Url).FirstOrDefault() : string.Empty,
                IsSubscriber = m.IsSubscriber,
                Token = m.YsAuthToken,
                TrackingId = m.TrackingId,
                UserName = m.UserName,
                Cobranding = m.Cobranding
            };

            // CreateAccountAsync passes POST instead; apart from the mapper and path, both v1
            // flows share CreateAccountAndSignin.
            Func<IJaltaRelHttpClient, string, StringContent, Task<HttpResponseMessage>> postWith =
                (client, url, content) => client.PutAsync(url, content);

            return await CreateAccountAndSignin(modelMapper, postWith, MobileAppApiUrls.FacebookAuth, accessToken, countryCode, code, createSubscription);
        }
        /// <summary>
        /// PUTs the sign-up model to the v2 Facebook path, with the escaped token in the query.
        /// </summary>
        public Task<CreateAccountResult> SignInWithFacebookV2Async(string accessToken, SignUpModel model)
        {
            var url = MobileAppApiUrls.SignInFacebookV2;

            url = url.Replace("{accessToken}", Uri.EscapeDataString(accessToken));

            // The task is handed over unawaited; GetCreateAccountResult awaits it before it reads
            // Error.
            return GetCreateAccountResult(base.PutWithResultAsync<MobileAccountModel>(url, model));
        }
        /// <summary>
        /// Creates an account from an e-mail with POST; the reply already has the
        /// MobileAccountModel shape, so the mapper returns it unchanged.
        /// </summary>
        public async Task<CreateAccountResult> CreateAccountAsync(string email, string countryCode, string code = null, bool createSubscription = true)
        {
            Func<MobileAccountModel, MobileAccountModel> modelMapper = m => m;

            Func<IJaltaRelHttpClient, string, StringContent, Task<HttpResponseMessage>> postWith =
                (client, url, content) => client.PostAsync(url, content);

            return await CreateAccountAndSignin(modelMapper, postWith, MobileAppApiUrls.CreateAccount, email, countryCode, code, createSubscription);
        }

        /// <summary>
        /// Posts the whole sign-up model to the v2 path and wraps the outcome like the v2 Facebook
        /// call.
        /// </summary>
        public Task<CreateAccountResult> CreateAccountV2Async(SignUpModel model)
        {
            return GetCreateAccountResult(base.PostWithResultAsync<MobileAccountModel>(MobileAppApiUrls.CreateAccountV2, model));
        }

        /// <summary>
        /// Sends one string as the JSON body with the caller's verb and the query from
        /// GetCreateAccountUrlParams, then reads the whole reply as text. A success status
        /// deserializes it as T and maps it to Account; any other status parses it as a
        /// ValidationError and copies its fields to Errors.
        /// </summary>
        private async Task<CreateAccountResult> CreateAccountAndSignin<T>(Func<T, MobileAccountModel> modelMapper, Func<IJaltaRelHttpClient, string, StringContent, Task<HttpResponseMessage>> postWith, string path, string body, string countryCode, string code = null, bool createSubscription = true)
        {
            using (var dclient = CreateClient())
            {
                var client = dclient.Client;

                var content = new StringContent(JsonConvert.SerializeObject(body));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                var url = GetUri(path) + GetCreateAccountUrlParams(countryCode, code, createSubscription);

                var response = await postWith(client, url, content).ConfigureAwait(false);

                // Read before the status check because both branches parse this same text.
                var jsonResult = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    return new CreateAccountResult()
                    {
                        Account = modelMapper(JsonConvert.DeserializeObject<T>(jsonResult))
                    };
                }

                // Expects a ValidationError with a Fields list; a body that deserializes to null
                // or lacks Fields makes this line throw.
                return new CreateAccountResult()
                {
                    Errors = JsonConvert.DeserializeObject<ValidationError>(jsonResult).Fields.ToList()
                };
            }
        }

        /// <summary>
        /// Awaits the helper's task, then checks the request's Error: with no Error or no messages
        /// the account goes to Account, even when it is null; otherwise Error is parsed as a
        /// ValidationError and its fields become Errors.
        /// </summary>
        private async Task<CreateAccountResult> GetCreateAccountResult(Task<MobileAccountModel> accountModel)
        {
            var accountResult = new CreateAccountResult();
            var account = await accountModel;
            if (Error == null || !Error.Messages.Any())
            {
                accountResult.Account = account;
            }
            else
            {
                accountResult.Errors = Error.ParseError<ValidationError>().Fields.ToList();
            }

            return accountResult;
        }

        /// <summary>
        /// The language goes into the query unescaped and defaults to fr.
        /// </summary>
        public Task<HomeContentModel> GetHomeAsync(string lng = "fr")
        {
            var url = MobileAppApiUrls.Home.Replace("{lng}", lng);
            return GetAsync<HomeContentModel>(url);
        }

        /// <summary>
        /// PUTs an empty body with the escaped name or e-mail in the query and returns the server's
        /// boolean reply.
        /// </summary>
        public async Task<bool> ForgotPasswordAsync(string userNameOrEmail)
        {
            var url = MobileAppApiUrls.ForgotPasswordV2.Replace("{email}", Uri.EscapeDataString(userNameOrEmail));
            var model = new EmptyModel();
            var result = await PutWithResultAsync<bool>(url, model);

            return result;
        }

        public Task<ProductSearchResult> SearchAsync(ProductSearchRequest request)
        {
            return PostWithResultAsync<ProductSearchResult>(MobileAppApiUrls.Search, request);
        }

        public Task<IEnumerable<FavoriteModel>> GetFavoritesAsync()
        {
            var url = MobileAppApiUrls.Favorites;
            return GetEnumerableAsync<FavoriteModel>(url);
        }

        public Task AddFavoritesAsync(int productId)
        {
            var url = MobileAppApiUrls.AddFavorites.Replace("{id}", productId.ToString());
            return PutAsync(url, new EmptyModel());
        }

        public Task DeleteFavoritesAsync(int productId)
        {
            using (var dclient = CreateClient())
            {
                var url = MobileAppApiUrls.DeleteFavorites.Replace("{id}", productId.ToString());
                return dclient.Client.DeleteAsync(GetUri(url));
            }
        }

        public Task<IEnumerable<OfflineModel>> GetOfflinesAsync()
        {
            return GetEnumerableAsync<OfflineModel>(MobileAppApiUrls.Offlines);
        }

        public Task AddOfflinesAsync(int productId)
        {
            var url = MobileAppApiUrls.AddOfflines.Replace("{id}", productId.ToString());
            return PutAsync(url, new EmptyModel());
        }

        public Task DeleteOfflinesAsync(int productId)
        {
            using (var dclient = CreateClient())
            {
                var url = MobileAppApiUrls.DeleteOfflines.Replace("{id}", productId.ToString());
                return dclient.Client.DeleteAsync(GetUri(url));
            }
        }

        public Task<IEnumerable<LastViewsModel>> GetLastViewsAsync(Guid trackingId)
        {
            var url = MobileAppApiUrls.LastViews.Replace("{trackingId}", trackingId.ToString());
            return GetEnumerableAsync<LastViewsModel>(url);
        }

        /// <summary>
        /// Fills the shelf id, paging window and language into the query; e.g. skip 50 and take 50
        /// ask for the second page of fifty products.
        /// </summary>
        public Task<IEnumerable<ProductModel>> GetShelf(Guid id, int skip = 0, int take = 50, string lng = "fr")
        {
            var url = MobileAppApiUrls.ShelfPush.Replace("{id}", id.ToString()).Replace("{skip}", skip.ToString()).Replace("{take}", take.ToString()).Replace("{lng}", lng);
            return GetEnumerableAsync<ProductModel>(url);
        }

        public Task<bool> IsPromoCodeValid(string code)
        {
            var url = MobileAppApiUrls.IsValidPromoCode.Replace("{code}", Uri.EscapeDataString(code));
            return GetAsync<bool>(url);
        }

        /// <summary>
        /// Unwraps only the Suggests array from the ProductSuggestsResult reply; defaults to three
        /// suggestions.
        /// </summary>
        public async Task<IEnumerable<ProductModel>> GetSuggests(int productId, int take = 3)
        {
            var url = MobileAppApiUrls.Suggests.Replace("{take}", take.ToString()).Replace("{id}", productId.ToString());
            var suggests = await GetAsync<ProductSuggestsResult>(url);
            return suggests.Suggests;
        }

        /// <summary>
        /// The body repeats the product id from the path next to the vote value.
        /// </summary>
        public async Task SetProductVoteValueAsync(int productId, int value)
        {
            var url = MobileAppApiUrls.ProductVote.Replace("{productId}", productId.ToString());
            await PostAsync(url, new { ProductId = productId, Value = value }).ConfigureAwait(false);
        }

        public async Task SendReadingStatsAsync(ReadingStatsModel model)
        {
            var url = MobileAppApiUrls.ReadingStats;
            await PostAsync(url, model).ConfigureAwait(false);
        }

        public async Task SendViewProductStatsAsync(ProductViewModel model)
        {
            var url = MobileAppApiUrls.ViewProductStats;
            await PostAsync(url, model).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the Firebase token, country code and language code in one PUT body to the
        /// user-info path.
        /// </summary>
        public Task SendInitData(string countryCode, string firebaseToken, string langugeCode)
        {
            var path = MobileAppApiUrls.UpdateMobileUserInfo;

            var objet = new
            {
                firebaseInstanceId = firebaseToken,
                countryMobileCode = countryCode,
                languageCode = langugeCode
            };

            return PutAsync(path, objet);
        }

        /// <summary>
        /// Posts the e-mail and user id together in one body.
        /// </summary>
        public Task SendUserEmail(string userEmail, int userId)
        {
            var path = MobileAppApiUrls.SendUserEmail;

            var objet = new
            {
                userEmail = userEmail,
                userId = userId
            };

            return PostAsync(path, objet);
        }

        /// <summary>
        /// Calls the logout path with a GET and returns the reply read as a string.
        /// </summary>
        public Task<string> CallLogoutOnApi()
        {
            var path = MobileAppApiUrls.AppLogoutFromAPI;

            return GetAsync<string>(path);
        }

        public async Task<RatingPopinSettingsModel> GetRatingPopinSettings()
        {
            var url = MobileAppApiUrls.SettingsRatingPopin;
            return await GetAsync<RatingPopinSettingsModel>(url);
        }

        public async Task<CountryConfigModel> GetCountryConfigAsync()
        {
            var url = MobileAppApiUrls.CountryConfig;
            var response = await GetAsync<CountryConfigModel>(url).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Reads the additional-right flag and expiry of the current subscription.
        /// </summary>
        public async Task<AdditionnalRightsModel> GetAdditionnalRightsStateAsync()
        {
            var url = MobileAppApiUrls.SubscriptionAdditionnalRights;
            var response = await GetAsync<AdditionnalRightsModel>(url).ConfigureAwait(false);
            return response;
        }

        public async Task<SubscriptionStateModel> GetSubscriptionStateAsync()
        {
            var url = MobileAppApiUrls.SubscriptionState;
            var response = await GetAsync<SubscriptionStateModel>(url).ConfigureAwait(false);
            return response;
        }

        public async Task<IEnumerable<BookmarkModel>> GetAllBookmarkAsync()
        {
            var url = MobileAppApiUrls.BookmarkGetAll;
            var response = await GetEnumerableAsync<BookmarkModel>(url).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Lists only the bookmarks of one product, where GetAllBookmarkAsync lists them all.
        /// </summary>
        public async Task<IEnumerable<BookmarkModel>> GetBookmarkAsync(int productId)
        {
            var url = MobileAppApiUrls.BookmarkGet.Replace("{productId}", productId.ToString());

            var response = await GetEnumerableAsync<BookmarkModel>(url).ConfigureAwait(false);

            return response;
        }

        /// <summary>
        /// Posts the bookmark and returns the bookmark the server sends back.
        /// </summary>
        public async Task<BookmarkModel> UpsertBookmarkAsync(BookmarkModel bookmark)
        {
            var url = MobileAppApiUrls.BookmarkAdd;

            var response = await PostWithResultAsync<BookmarkModel>(url, bookmark).ConfigureAwait(false);

            return response;
        }

        /// <summary>
        /// Deletes by bookmark id, not by product id.
        /// </summary>
        public async Task DeleteBookmarkAsync(int bookmarkId)
        {
            var url = MobileAppApiUrls.BookmarkDelete.Replace("{bookmarkId}", bookmarkId.ToString());

            await DeleteAsync(url);
        }

        public Task<ProductModel> GetProduct(int productId)
        {
            var url = MobileAppApiUrls.GetProduct;
            url = url.Replace("{productId}", productId.ToString());

            return GetAsync<ProductModel>(url);
        }

        /// <summary>
        /// Fetches several products in one POST whose body is the id list.
        /// </summary>
        public Task<IEnumerable<ProductModel>> GetProducts(IEnumerable<int> productsId)
        {
            return PostWithEnumerableResultAsync<ProductModel>(MobileAppApiUrls.GetProductsList, productsId);
        }
    }
}
