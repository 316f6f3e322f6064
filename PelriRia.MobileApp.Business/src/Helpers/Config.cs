/*
 * Central settings for the business layer, kept as static members: storage key names, license and
 * analytics keys, service base addresses, timing delays, the brand and the application id. Each
 * Get*ServiceUrl method returns its own fixed base address unless ServiceMockingUrl holds a
 * non-blank value, in which case that one host replaces all of them. The page-based getters then
 * append the same page name to whichever host was chosen. Most members are static fields rather
 * than constants, so any code may overwrite them at runtime and later reads see the new value.
 */
using System;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.Business.Helpers
{
    public static class Config
    {
        /// <summary>
        /// Reads os.IsAndroid and then os.IsIos, so a null os throws before any value is returned.
        /// </summary>
        public static string GetAppVersion(IOsDetector os)
        {
            if (os.IsAndroid)
                return "3.1.0";
            else if (os.IsIos)
                return "3.1.0";
            else
                return "3.1.0";
        }

        #region Key used to set property
        /// <summary>
        /// NotificationReportService uses this as the SecureStorage key for the user id it reads
        /// when a caller passes none.
        /// </summary>
        public const string LastUserIdKey = "LastUserId";
        public const string SessionIosToken = "PelriRiaSessionToken";
        public const string VendorId = "VendorId";

        #endregion Key used to set property
        
        
        /// <summary>
        /// Unlike the const keys above, these are writable static fields, so their values can be
        /// replaced at runtime.
        /// </summary>
        public static string PdfLicense = "<PDF_LICENSE_KEY>";
        public static string EpubReflowableLicense = "<EPUB_REFLOWABLE_LICENSE_KEY>";
        public static string EpubFixedLicense = "<EPUB_FIXED_LICENSE_KEY>";
        public static string SegmentWriteKey = "<SEGMENT_WRITE_KEY>";
        public static string SegmentDevWriteKey = "<SEGMENT_DEV_WRITE_KEY>";


        //Services
        public static string WebSiteBaseUrl = "https://mobile.reader-app.example";
        public static string InternalWebApiBaseUrl =  "https://api-mobile.reader-app.example";
        public static string WebApiBaseUrl =  "https://services.reader-app.example";
        public static string AnalyticsBaseUrl = "https://api-analytics.reader-app.example";
        public static string SubscriptionBaseUrl =  "https://api-subscriptions.reader-app.example";
        public static string StreamingBaseUrl = "https://api-streaming.example";
        public static string EditorialBaseUrl = "http://cms.editorial.example";

        /// <summary>
        /// Rebuilt on every read from the current InternalWebApiBaseUrl, and never redirected by
        /// ServiceMockingUrl.
        /// </summary>
        public static string AppleAuthUrl { get => InternalWebApiBaseUrl + "/v1/accounts/apple"; }

        /// <summary>
        /// Null until set. Null, empty and whitespace all count as unset, so each getter below
        /// falls back to its own base address.
        /// </summary>
        public static string ServiceMockingUrl { get; set; }

        public static string GetServiceUrl()
        {
            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? WebApiBaseUrl : ServiceMockingUrl;
        }
        public static string GetInternalServiceUrl()
        {
            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? InternalWebApiBaseUrl : ServiceMockingUrl;
        }

        public static string GetSubscriptionServiceUrl()
        {
            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? SubscriptionBaseUrl : ServiceMockingUrl;
        }

        public static string GetStreamingServiceUrl()
        {
            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? StreamingBaseUrl : ServiceMockingUrl;
        }

        public static string GetEditorialServiceUrl()
        {
            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? EditorialBaseUrl : ServiceMockingUrl;
        }

        public static string GetAnalyticsServiceUrl()
        {
            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? AnalyticsBaseUrl : ServiceMockingUrl;
        }

        public static string GetCatalogServiceUrl()
        {
            // The page getters append a page name after the chosen host, so a mock host is asked
            // for the same path as the website, for example list-catalog.html.
            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? $"{WebSiteBaseUrl}/list-catalog.html" : $"{ServiceMockingUrl}/list-catalog.html";
        }

        public static string GetThemeServiceUrl()
        {
            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? $"{WebSiteBaseUrl}/list-themes.html" : $"{ServiceMockingUrl}/list-themes.html";
        }

        public static string GetSelectionServiceUrl()
        {
            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? $"{WebSiteBaseUrl}/selection.html" : $"{ServiceMockingUrl}/selection.html";
        }

        public static string GetFaqServiceUrl(IOsDetector os)
        {
            // Only iOS gets its own page. Android and any other platform get the Android page, and
            // then the usual mock-or-default host choice applies.
            var url = os.IsIos ? "faq-ios.html" : "faq-android.html";

            return string.IsNullOrWhiteSpace(ServiceMockingUrl) ? $"{WebSiteBaseUrl}/{url}" : $"{ServiceMockingUrl}/{url}";
        }

        /// <summary>
        /// Application IDs: 8 for Application, 1 for Member
        /// </summary>
        public static int ApplicationId = 8;
        public static string SecretKey = "<SECRET_KEY>";
        public static Brand Brand = Brand.Pelriria;
        /// <summary>
        /// Each of these four delays is ten seconds; because they are fields, they can be changed
        /// before they are read.
        /// </summary>
        public static TimeSpan SynchronizeBookmarksDelay = TimeSpan.FromSeconds(10);
        public static TimeSpan LoadRemoteOfflineDelay = TimeSpan.FromSeconds(10);
        public static TimeSpan LoadRemoteFavoriteDelay = TimeSpan.FromSeconds(10);
        public static TimeSpan LoadRemoteLastViewsDelay = TimeSpan.FromSeconds(10);
        public static string DefaultCoverUrl = "https://www.reader-app.example/Content/imgv3/default/default-product.png";
        public static bool EnableSegment = false;
    }
}
