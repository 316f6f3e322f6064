/*
 * Declares the mobile application's calls. They cover sign-in and account creation (by
 * credentials, Facebook token or sign-up model, some with a V2 form), home content, search,
 * favorites, offline copies, bookmarks, shelves, suggestions, products, statistics and per-account
 * state. Optional parameters default the language to "fr" and the take count to 50 for shelves and
 * 3 for suggestions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.MobileApp.Models;
using PelriRia.Rest.Models;

namespace PelriRia.Rest.MobileApp
{
    /// <summary>
    /// The mobile application's calls to its back end.
    /// </summary>
    public interface IMobileAppRequest : IPelriRiaRequest
    {
        Task<MobileAccountModel> SignInAsync(string userName, string password);

        /// <summary>
        /// code and createSubscription are optional; a call that omits them passes null and true.
        /// </summary>
        Task<CreateAccountResult> SignInWithFacebookAsync(string accessToken, string countryCode, string code = null, bool createSubscription = true);

        Task<CreateAccountResult> SignInWithFacebookV2Async(string accessToken, SignUpModel model);

        Task<CreateAccountResult> CreateAccountAsync(string email, string countryCode, string code = null, bool createSubscription = true);

        Task<CreateAccountResult> CreateAccountV2Async(SignUpModel model);

        /// <summary>
        /// lng is "fr" when left out.
        /// </summary>
        Task<HomeContentModel> GetHomeAsync(string lng = "fr");

        Task<bool> ForgotPasswordAsync(string userNameOrEmail);

        Task<ProductSearchResult> SearchAsync(ProductSearchRequest request);

        Task<IEnumerable<FavoriteModel>> GetFavoritesAsync();

        Task AddFavoritesAsync(int productId);

        Task DeleteFavoritesAsync(int productId);

        Task<IEnumerable<OfflineModel>> GetOfflinesAsync();

        Task AddOfflinesAsync(int productId);

        Task DeleteOfflinesAsync(int productId);

        /// <summary>
        /// Last views are looked up by a tracking id passed in, not by the signed-in account.
        /// </summary>
        Task<IEnumerable<LastViewsModel>> GetLastViewsAsync(Guid trackingId);

        /// <summary>
        /// skip and take page the shelf; with the defaults the first 50 products are asked for.
        /// </summary>
        Task<IEnumerable<ProductModel>> GetShelf(Guid id, int skip = 0, int take = 50, string lng = "fr");

        Task<bool> IsPromoCodeValid(string code);

        Task<IEnumerable<ProductModel>> GetSuggests(int productId, int take = 3);

        Task SetProductVoteValueAsync(int productId, int value);

        Task SendReadingStatsAsync(ReadingStatsModel model);

        Task SendViewProductStatsAsync(ProductViewModel model);

        Task SendInitData(string countryCode, string firebaseToken, string langugeCode);

        Task SendUserEmail(string userEmail, int userId);

        Task<string> CallLogoutOnApi();

        Task<RatingPopinSettingsModel> GetRatingPopinSettings();

        Task<CountryConfigModel> GetCountryConfigAsync();

        Task<AdditionnalRightsModel> GetAdditionnalRightsStateAsync();

        Task<SubscriptionStateModel> GetSubscriptionStateAsync();

        Task<IEnumerable<BookmarkModel>> GetAllBookmarkAsync();

        Task<IEnumerable<BookmarkModel>> GetBookmarkAsync(int productId);

        Task<BookmarkModel> UpsertBookmarkAsync(BookmarkModel bookmark);

        Task DeleteBookmarkAsync(int bookmarkId);

        Task<ProductModel> GetProduct(int productId);

        Task<IEnumerable<ProductModel>> GetProducts(IEnumerable<int> productsId);
    }
}
