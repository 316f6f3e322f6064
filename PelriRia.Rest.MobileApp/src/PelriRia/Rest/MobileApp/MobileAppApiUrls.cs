/*
 * Collects the relative paths of the mobile API as constants; placeholders in braces are filled by
 * MobileAppRequest with plain string Replace before the path is resolved. Because the match is
 * literal, each brace name must be spelled exactly as in the Replace call.
 */
namespace PelriRia.Rest.MobileApp
{
    public class MobileAppApiUrls
    {
        public const string Home = "v2/home?lng={lng}";
        public const string Favorites = "v2/library/favorites";
        /// <summary>
        /// Same path as DeleteFavorites; PUT adds and DELETE removes, and the offline paths pair up
        /// the same way.
        /// </summary>
        public const string AddFavorites = "v2/library/favorites/{id}";
        public const string DeleteFavorites = "v2/library/favorites/{id}";
        public const string Offlines = "v2/library/offlines";
        public const string AddOfflines = "v2/library/offlines/{id}";
        public const string DeleteOfflines = "v2/library/offlines/{id}";
        public const string LastViews = "v2/library/lastviewed/{trackingId}";
        public const string Search = "v2/search";
        /// <summary>
        /// Skip and take page through the shelf products; GetShelf defaults them to 0 and 50.
        /// </summary>
        public const string ShelfPush = "v2/home/shelfs/{id}/products?skip={skip}&take={take}&lng={lng}";
        public const string IsValidPromoCode = "v1/discounts/is-code-valid?code={code}";
        public const string Suggests = "v2/suggests/?productId={id}&take={take}";
        /// <summary>
        /// Sent with PUT and a JSON string body, then the account-creation query from
        /// GetCreateAccountUrlParams.
        /// </summary>
        public const string FacebookAuth = "v1/accounts/facebook";
        public const string SignInFacebookV2 = "v2/accounts/facebook?accessToken={accessToken}";
        public const string CreateAccount = "v1/accounts";
        public const string CreateAccountV2 = "v2/accounts";
        public const string ForgotPasswordV2 = "v2/accounts/forgot-passwords?userNameOrEmail={email}";
        /// <summary>
        /// SignInAsync escapes both values before putting them in the query.
        /// </summary>
        public const string SignIn = "v1/accounts/login?userName={username}&password={password}";
        public const string ProductVote = "v2/products/{productId}/vote";
        public const string ReadingStats = "v2/stats/readingReport";
        public const string ViewProductStats= "v2/stats/productView";
        public const string SettingsRatingPopin = "v1/settings/rating-popin";
        public const string CountryConfig = "v1/country";
        public const string SubscriptionState = "v1/subscriptions/current";
        public const string SubscriptionAdditionnalRights = "v1/subscriptions/aRights";
        public const string GetProduct = "v2/products/{productId}";
        public const string GetProductsList = "v2/products/byIds";
        public const string BookmarkGetAll = "v1/bookmarks";
        public const string BookmarkGet = "v1/bookmarks/{productId}";
        /// <summary>
        /// Takes a bookmark id, while BookmarkGet takes a product id; BookmarkGetAll and
        /// BookmarkAdd share a path and differ only by GET or POST.
        /// </summary>
        public const string BookmarkDelete = "v1/bookmarks/{bookmarkId}";
        public const string BookmarkAdd = "v1/bookmarks";
        public const string UpdateMobileUserInfo = "/v1/accounts/updateMobileUserInfo";
        public const string SendUserEmail = "/v1/accounts/sendUserEmail";
        public const string AppLogoutFromAPI = "/v1/accounts/logout";
    }
}
