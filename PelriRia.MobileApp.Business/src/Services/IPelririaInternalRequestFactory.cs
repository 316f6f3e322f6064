/*
 * Declares a factory that builds typed request objects for analytics, accounts, affiliates, CMS,
 * reporting and suggestions, each from an IPelriRiaClient supplied by the caller. Most request
 * kinds come as an overload pair: one takes only the client, the other also takes a base URL
 * string. The two account requests break that pattern and have no base URL form.
 */
using PelriRia.Rest;
using PelriRia.Rest.Internal;
using PelriRia.Rest.Internal.Accounts;
using PelriRia.Rest.Internal.Affiliates;
using PelriRia.Rest.Internal.Analytics;
using PelriRia.Rest.Internal.Cms;
using PelriRia.Rest.Internal.RD;

namespace PelriRia.MobileApp.Business.Services
{
    public interface IPelririaInternalRequestFactory
    {
        /// <summary>
        /// Client-only overload; the next line adds a baseUrl, and every analytics request kind
        /// below repeats this same pairing.
        /// </summary>
        IViewProductAnalyticsRequest CreateViewProductAnalyticsRequest(IPelriRiaClient client);
        /// <summary>
        /// Takes a baseUrl string next to the client; the interface sets no format for it and does
        /// not say how null or empty is handled.
        /// </summary>
        IViewProductAnalyticsRequest CreateViewProductAnalyticsRequest(IPelriRiaClient client, string baseUrl);

        IAnalyticsRequest CreateAnalyticsRequest(IPelriRiaClient client);
        IAnalyticsRequest CreateAnalyticsRequest(IPelriRiaClient client, string baseUrl);

        ICommentProductAnalyticsRequest CreateCommentProductAnalyticsRequest(IPelriRiaClient client);
        ICommentProductAnalyticsRequest CreateCommentProductAnalyticsRequest(IPelriRiaClient client, string baseUrl);

        IDownloadProductAnalyticsRequest CreateDownloadProductAnalyticsRequest(IPelriRiaClient client);
        IDownloadProductAnalyticsRequest CreateDownloadProductAnalyticsRequest(IPelriRiaClient client, string baseUrl);

        IRatingProductAnalyticsRequest CreateRatingProductAnalyticsRequest(IPelriRiaClient client);
        IRatingProductAnalyticsRequest CreateRatingProductAnalyticsRequest(IPelriRiaClient client, string baseUrl);

        IReadProductAnalyticsRequest CreateReadProductAnalyticsRequest(IPelriRiaClient client);
        IReadProductAnalyticsRequest CreateReadProductAnalyticsRequest(IPelriRiaClient client, string baseUrl);

        IGoogleAnalyticsRequest CreateGoogleAnalyticsRequest(IPelriRiaClient client);
        IGoogleAnalyticsRequest CreateGoogleAnalyticsRequest(IPelriRiaClient client, string baseUrl);

        /// <summary>
        /// Device and Facebook account requests have no baseUrl overload, so they can be created
        /// only from the client.
        /// </summary>
        IAccountDeviceRequest CreateAccountDeviceRequest(IPelriRiaClient client);
        IAccountFacebookRequest CreateAccountFacebookRequest(IPelriRiaClient client);

        /// <summary>
        /// Pairing resumes here: affiliates, CMS, reporting and suggestions each offer both the
        /// client-only and the baseUrl overload.
        /// </summary>
        IAffiliatesRequest CreateAffiliatesRequest(IPelriRiaClient client);
        IAffiliatesRequest CreateAffiliatesRequest(IPelriRiaClient client, string baseUrl);

        ICmsRequest CreateCmsRequest(IPelriRiaClient client);
        ICmsRequest CreateCmsRequest(IPelriRiaClient client, string baseUrl);

        IReportingRequest CreateReportingRequest(IPelriRiaClient client);
        IReportingRequest CreateReportingRequest(IPelriRiaClient client, string baseUrl);

        ISuggestsRequest CreateSuggestsRequest(IPelriRiaClient client);
        ISuggestsRequest CreateSuggestsRequest(IPelriRiaClient client, string baseUrl);
    }
}
