/*
 * Hands out typed request objects for analytics, affiliates, CMS, reporting, suggestions and
 * account endpoints by calling the matching creator on the IPelriRiaClient passed in. It keeps no
 * state of its own. Most creators come in two forms: one that passes an explicit base URL through,
 * and one without a URL, where the client decides the address. Account device and Facebook
 * requests exist only in the form without a URL. Because the client is a parameter, its token,
 * timeout and handlers are whatever the caller built it with.
 */
using PelriRia.Rest;
using PelriRia.Rest.Internal;
using PelriRia.Rest.Internal.Accounts;
using PelriRia.Rest.Internal.Affiliates;
using PelriRia.Rest.Internal.Analytics;
using PelriRia.Rest.Internal.Cms;
using PelriRia.Rest.Internal.RD;

namespace PelriRia.MobileApp.Business.Services.Concretes
{
    public class PelririaInternalRequestFactory : IPelririaInternalRequestFactory
    {
        /// <summary>
        /// baseUrl is handed over unchanged; any joining with endpoint paths happens inside the
        /// request the client creates.
        /// </summary>
        public IViewProductAnalyticsRequest CreateViewProductAnalyticsRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateViewProductAnalyticsRequest(baseUrl);
        }

        /// <summary>
        /// This is the generic analytics request, separate from the per-product view, comment,
        /// download, rating and read requests around it.
        /// </summary>
        public IAnalyticsRequest CreateAnalyticsRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateAnalyticsRequest(baseUrl);
        }

        public ICommentProductAnalyticsRequest CreateCommentProductAnalyticsRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateCommentProductAnalyticsRequest(baseUrl);
        }

        public IDownloadProductAnalyticsRequest CreateDownloadProductAnalyticsRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateDownloadProductAnalyticsRequest(baseUrl);
        }

        public IRatingProductAnalyticsRequest CreateRatingProductAnalyticsRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateRatingProductAnalyticsRequest(baseUrl);
        }

        public IReadProductAnalyticsRequest CreateReadProductAnalyticsRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateReadProductAnalyticsRequest(baseUrl);
        }

        /// <summary>
        /// Google analytics follows the same pass-through shape, with its own request interface.
        /// </summary>
        public IGoogleAnalyticsRequest CreateGoogleAnalyticsRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateGoogleAnalyticsRequest(baseUrl);
        }

        /// <summary>
        /// Affiliates, CMS, reporting and suggests follow, each forwarding the given base URL in
        /// the same way.
        /// </summary>
        public IAffiliatesRequest CreateAffiliatesRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateAffiliatesRequest(baseUrl);
        }

        public ICmsRequest CreateCmsRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateCmsRequest(baseUrl);
        }

        public IReportingRequest CreateReportingRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateReportingRequest(baseUrl);
        }

        public ISuggestsRequest CreateSuggestsRequest(IPelriRiaClient client, string baseUrl)
        {
            return client.CreateSuggestsRequest(baseUrl);
        }

        /// <summary>
        /// From here on, the same creators are called without a URL, leaving the address to the
        /// client.
        /// </summary>
        public IViewProductAnalyticsRequest CreateViewProductAnalyticsRequest(IPelriRiaClient client)
        {
            return client.CreateViewProductAnalyticsRequest();
        }

        public IAnalyticsRequest CreateAnalyticsRequest(IPelriRiaClient client)
        {
            return client.CreateAnalyticsRequest();
        }

        public ICommentProductAnalyticsRequest CreateCommentProductAnalyticsRequest(IPelriRiaClient client)
        {
            return client.CreateCommentProductAnalyticsRequest();
        }

        public IDownloadProductAnalyticsRequest CreateDownloadProductAnalyticsRequest(IPelriRiaClient client)
        {
            return client.CreateDownloadProductAnalyticsRequest();
        }

        public IRatingProductAnalyticsRequest CreateRatingProductAnalyticsRequest(IPelriRiaClient client)
        {
            return client.CreateRatingProductAnalyticsRequest();
        }

        public IReadProductAnalyticsRequest CreateReadProductAnalyticsRequest(IPelriRiaClient client)
        {
            return client.CreateReadProductAnalyticsRequest();
        }

        public IGoogleAnalyticsRequest CreateGoogleAnalyticsRequest(IPelriRiaClient client)
        {
            return client.CreateGoogleAnalyticsRequest();
        }

        /// <summary>
        /// There is no base URL overload for account device requests, so callers of this factory
        /// cannot redirect them.
        /// </summary>
        public IAccountDeviceRequest CreateAccountDeviceRequest(IPelriRiaClient client)
        {
            return client.CreateAccountDeviceRequest();
        }

        /// <summary>
        /// Facebook account requests likewise have only this URL-less form.
        /// </summary>
        public IAccountFacebookRequest CreateAccountFacebookRequest(IPelriRiaClient client)
        {
            return client.CreateAccountFacebookRequest();
        }

        public IAffiliatesRequest CreateAffiliatesRequest(IPelriRiaClient client)
        {
            return client.CreateAffiliatesRequest();
        }

        public ICmsRequest CreateCmsRequest(IPelriRiaClient client)
        {
            return client.CreateCmsRequest();
        }

        public IReportingRequest CreateReportingRequest(IPelriRiaClient client)
        {
            return client.CreateReportingRequest();
        }

        /// <summary>
        /// This is the last of the URL-less creators and matches the suggests overload that takes a
        /// base URL.
        /// </summary>
        public ISuggestsRequest CreateSuggestsRequest(IPelriRiaClient client)
        {
            return client.CreateSuggestsRequest();
        }
    }
}
