/*
 * Builds request objects for each internal service from an IPelriRiaClient, plus one factory for
 * the client itself. Nearly every factory casts the client to the concrete PelriRiaClient to reach
 * its ClientFactory, so another IPelriRiaClient implementation throws InvalidCastException.
 * Services with their own host have a pair of overloads. The parameterless one reads that
 * service's base URL from RestInternalConfig.Current at call time and passes it to the overload
 * taking baseUrl. Some of these swap the client's token for a service-specific token from config.
 * The remaining services reuse the client's own BaseUrl and token. Each call builds a new object,
 * and nothing is cached.
 */
using PelriRia.Rest.Internal.RD;
using PelriRia.Rest.Internal.Config;
using PelriRia.Rest.Internal.Affiliates;
using PelriRia.Rest.Internal.Analytics;
using PelriRia.Rest.Internal.Accounts;
using PelriRia.Rest.Internal.PushNotifications;
using PelriRia.Rest.Internal.Cms;
using PelriRia.Rest.Internal.Minify;
using PelriRia.Rest.Internal.Tags;
using PelriRia.Rest.Internal.Catalog;
using PelriRia.Rest.Internal.Places;
using PelriRia.Rest.Internal.Contact;
using PelriRia.Rest.Internal.GeoIP;
using PelriRia.Rest.Internal.GeoName;
using PelriRia.Rest.Internal.Products;
using PelriRia.Rest.Internal.Selection;
using PelriRia.Rest.Internal.BusinessSettings;
using PelriRia.Rest.Internal.Distribution;

namespace PelriRia.Rest.Internal
{
    public static class PelriRiaClientExtensions
    {
        /// <summary>
        /// The config value is read on every call, so a change to RestInternalConfig.Current
        /// affects requests created afterwards but not ones already built.
        /// </summary>
        public static ISuggestsRequest CreateSuggestsRequest(this IPelriRiaClient client)
        {
            return CreateSuggestsRequest(client, RestInternalConfig.Current.SuggestsBaseUrl);
        }
        /// <summary>
        /// No token is passed here, unlike the affiliates, analytics, CMS and minify factories; the
        /// request gets only the base URL and the client factory.
        /// </summary>
        public static ISuggestsRequest CreateSuggestsRequest(this IPelriRiaClient client, string baseUrl)
        {
                 return new SuggestsRequest(baseUrl, ((PelriRiaClient) client).ClientFactory);
        }

        public static IAffiliatesRequest CreateAffiliatesRequest(this IPelriRiaClient client)
        {
            return CreateAffiliatesRequest(client, RestInternalConfig.Current.AffiliatesBaseUrl);
        }
        /// <summary>
        /// Token choice: start with the client's token, and if the configured AffiliatesToken is
        /// non-empty, send that instead. For example, with AffiliatesToken "abc" the request
        /// carries "abc" whatever the client holds; with it null or "" the client's token is kept.
        /// </summary>
        public static IAffiliatesRequest CreateAffiliatesRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AffiliatesToken))
            {
                token = RestInternalConfig.Current.AffiliatesToken;
            }
            return new AffiliatesRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static IReportingRequest CreateReportingRequest(this IPelriRiaClient client)
        {
            return CreateReportingRequest(client, RestInternalConfig.Current.AnalyticsBaseUrl);
        }
        /// <summary>
        /// Uses the same override rule with AnalyticsToken, but this request also receives the
        /// client's SimpleClientFactory alongside ClientFactory.
        /// </summary>
        public static IReportingRequest CreateReportingRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }

            var yclient = ((PelriRiaClient)client);
            return new ReportingRequest(baseUrl, yclient.ClientFactory, yclient.SimpleClientFactory, token);
        }
		/// <summary>
		/// From here on, requests built without a baseUrl argument take BaseUrl from the client
		/// through an object initializer, which runs after the constructor and sets BaseUrl on the
		/// new request.
		/// </summary>
		public static IAccountDeviceRequest CreateAccountDeviceRequest(this IPelriRiaClient client)
		{
            return new AccountDeviceRequest(((PelriRiaClient) client).ClientFactory, client.GetToken()){BaseUrl = client.BaseUrl};
		}
		public static INotificationReporterRequest CreateNotificationReporterRequest(this IPelriRiaClient client)
		{
			return new NotificationReporterRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
		}
		public static IAccountBookmarksRequest CreateAccountBookmarksRequest(this IPelriRiaClient client)
		{
            return new AccountBookmarkRequest(((PelriRiaClient) client).ClientFactory, client.GetToken()){BaseUrl = client.BaseUrl};
		}
		public static IAccountGroupRequest CreateAccountGroupRequest(this IPelriRiaClient client)
		{
            return new AccountGroupRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) {BaseUrl = client.BaseUrl};
		}
		/// <summary>
		/// Uses the same token rule with CmsToken; a caller-supplied baseUrl changes only the host,
		/// not which token is chosen.
		/// </summary>
		public static ICmsRequest CreateCmsRequest(this IPelriRiaClient client, string baseUrl)
		{            
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.CmsToken))
            {
                token = RestInternalConfig.Current.CmsToken;
            }
            return new CmsRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
		}

        public static ICmsRequest CreateCmsRequest(this IPelriRiaClient client)
        {
            return CreateCmsRequest(client, RestInternalConfig.Current.CmsBaseUrl);
        }

        public static IMinifyRequest CreateMinifyRequest(this IPelriRiaClient client)
        {
            return CreateMinifyRequest(client, RestInternalConfig.Current.MinifyBaseUrl);
        }

        /// <summary>
        /// Uses the same token rule with MinifyToken: a non-empty config token replaces the
        /// client's token.
        /// </summary>
        public static IMinifyRequest CreateMinifyRequest(this IPelriRiaClient client, string baseUrl)
        {
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.MinifyToken))
            {
                token = RestInternalConfig.Current.MinifyToken;
            }
            return new MinifyRequest(baseUrl, ((PelriRiaClient)client).ClientFactory, token);
        }

        public static ITagsRequest CreateTagsRequest(this IPelriRiaClient client)
		{
            return new TagsRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) {BaseUrl = client.BaseUrl};
		}
		public static ICatalogRequest CreateCatalogRequest(this IPelriRiaClient client)
		{
			return new CatalogRequest(((PelriRiaClient) client).ClientFactory, client.GetToken()) {BaseUrl = client.BaseUrl};
		}		
        public static IAccountFacebookRequest CreateAccountFacebookRequest(this IPelriRiaClient client)
        {
            // The client itself is passed in as well as its factory and token, so this request can
            // call back into the client.
            return new AccountFacebookRequest(((PelriRiaClient)client).ClientFactory, client.GetToken(), client) { BaseUrl = client.BaseUrl };
        }
        public static IAppleSigninRequestsService CreateAppleRequestService(this IPelriRiaClient client)
        {
            return new AppleSigninRequests(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IUpdateMobileAppUserInfoAtStartupRequest CreateUpdateMobileAppUserInfoAtStartupRequest(this IPelriRiaClient client)
        {
            return new UpdateMobileAppUserInfoAtStartupRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }
        public static IAccountUtilInternalRequest CreateAccountUtilInternalRequest(this IPelriRiaClient client)
        {
                return new AccountUtilInternalRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }
        public static IPlacesRequest CreatePlaceRequest(this IPelriRiaClient client)
        {
            return CreatePlaceRequest(client, RestInternalConfig.Current.PlacesBaseUrl);
        }
        /// <summary>
        /// Unlike the other factories, this uses an `as` cast. A non-PelriRiaClient therefore
        /// yields null, and reading ClientFactory then throws NullReferenceException rather than
        /// InvalidCastException. No token is passed.
        /// </summary>
        public static IPlacesRequest CreatePlaceRequest(this IPelriRiaClient client, string baseUrl)
        {
            return new PlacesRequest(baseUrl, (client as PelriRiaClient).ClientFactory);
        }

        public static IContactRequest CreateContactRequest(this IPelriRiaClient client)
        {
            return new ContactRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IGeoIPRequest CreateGeoIPRequest(this IPelriRiaClient client)
        {
            return new GeoIPRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IGeoNameRequest CreateGeoNameRequest(this IPelriRiaClient client)
        {
            // BaseUrl is not assigned here, unlike its neighbours, so the request keeps whatever
            // its constructor sets.
            return new GeoNameRequest(((PelriRiaClient)client).ClientFactory, client.GetToken());
        }
        public static IAccountRegisterTrackingRequest CreateAccountRegisterTrackingRequest(this IPelriRiaClient client)
        {
            return new AccountRegisterTrackingRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IProductVoteRequest CreateProductVoteRequest(this IPelriRiaClient client)
        {
            return new ProductVoteRequest(((PelriRiaClient) client).ClientFactory, client.GetToken()){BaseUrl = client.BaseUrl};
        }

        public static IProductTaskRequest CreateProductTaskRequest(this IPelriRiaClient client)
        {
            return new ProductTaskRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static IAccountTaskRequest CreateAccountTaskRequest(this IPelriRiaClient client)
        {
            return new AccountTaskRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        public static ISelectionRequest CreateSelectionRequest(this IPelriRiaClient client)
        {
            // The type is qualified with the Products namespace so that this exact type is
            // constructed, because the Selection namespace is imported too.
            return new Products.SelectionRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        /// <summary>
        /// This is not an extension method. It creates the client that the other factories take,
        /// pointed at ServicesBaseUrl from the current config.
        /// </summary>
        public static PelriRiaClient CreatePelriRiaClient()
        {
            return new PelriRiaClient(RestInternalConfig.Current.ServicesBaseUrl);
        }

        public static IBusinessSettingsRequest CreateBusinessSettingsRequest(this IPelriRiaClient client)
        {
            return new BusinessSettingsRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = client.BaseUrl };
        }

        /// <summary>
        /// Only the client's token is used, with no config override. The given baseUrl is applied
        /// through the initializer rather than the constructor.
        /// </summary>
        public static IDistributionRequest CreateDistributionRequest(this IPelriRiaClient client, string baseUrl)
        {
            return new DistributionRequest(((PelriRiaClient)client).ClientFactory, client.GetToken()) { BaseUrl = baseUrl };
        }

        public static IDistributionRequest CreateDistributionRequest(this IPelriRiaClient client)
        {
            return CreateDistributionRequest(client, RestInternalConfig.Current.DistributionBaseUrl);
        }
    }
}
