/*
 * Builds analytics-style request objects on top of an existing client by pairing a base address,
 * the client's ClientFactory and a token. Every parameterless overload forwards to its baseUrl
 * overload with RestInternalConfig.Current.AnalyticsBaseUrl. As a result, all ten request kinds,
 * including the Google and data-studio ones, share that one configured address unless a caller
 * passes another. Each baseUrl overload picks the token the same way: it starts from
 * client.GetToken() and replaces it with RestInternalConfig.Current.AnalyticsToken when that
 * setting is non-empty. Nothing is kept between calls, and the configuration is read again on
 * every call.
 */
using System.Net.Http;
using PelriRia.Rest.Internal.Analytics;
using PelriRia.Rest.Internal.Config;

namespace PelriRia.Rest.Internal
{
    /// <summary>
    /// Factory extensions that build analytics, reporting and data-studio requests for an
    /// IPelriRiaClient. Each request type has two overloads: one reads the base address from
    /// RestInternalConfig.Current, and one takes an explicit baseUrl.
    /// </summary>
    public static class AnalyticsPelriRiaClientExtensions
    {
        /// <summary>
        /// AnalyticsBaseUrl is read at call time rather than cached, so a change to
        /// RestInternalConfig.Current is picked up by the next request created. A null or empty
        /// setting is passed straight through, because no check is made here.
        /// </summary>
        public static IAnalyticsRequest CreateAnalyticsRequest(this IPelriRiaClient client)
        {
            return client.CreateAnalyticsRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }
        /// <summary>
        /// baseUrl reaches the request constructor unchanged: nothing here validates it, trims it
        /// or adds a trailing slash to it.
        /// </summary>
        public static IAnalyticsRequest CreateAnalyticsRequest(this IPelriRiaClient client, string baseUrl)
        {
            // The "as" cast yields null for any IPelriRiaClient that is not a PelriRiaClient.
            // Reading ClientFactory below then throws NullReferenceException, so in practice only
            // PelriRiaClient instances work here.
            var httpclient = client as PelriRiaClient;
            // GetToken is always called, even when the configured override will replace its
            // result. Any side effect or exception it raises therefore happens whether or not the
            // override is set.
            var token = client.GetToken();
            // IsNullOrEmpty makes the override all-or-nothing: null or "" keeps the client's
            // token, and any other value wins, even whitespace. For example, AnalyticsToken = " "
            // replaces the client token with a single space.
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            // The new request is given the client's own ClientFactory, so it creates HTTP clients
            // through the same factory the client holds.
            return new AnalyticsRequest(baseUrl, httpclient.ClientFactory, token);
        }

        public static IProductAnalyticsRequest CreateProductAnalyticsRequest(this IPelriRiaClient client)
        {
            return client.CreateProductAnalyticsRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }
        /// <summary>
        /// The steps are the same as in CreateAnalyticsRequest(client, baseUrl); only the
        /// constructed type differs. Any change to the token rule must be repeated in each of the
        /// ten baseUrl overloads.
        /// </summary>
        public static IProductAnalyticsRequest CreateProductAnalyticsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var httpclient = client as PelriRiaClient;
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            return new ProductAnalyticsRequest(baseUrl, httpclient.ClientFactory, token);
        }

        public static IViewProductAnalyticsRequest CreateViewProductAnalyticsRequest(this IPelriRiaClient client)
        {
            return client.CreateViewProductAnalyticsRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }
        public static IViewProductAnalyticsRequest CreateViewProductAnalyticsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var httpclient = client as PelriRiaClient;
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            return new ViewProductAnalyticsRequest(baseUrl, httpclient.ClientFactory, token);
        }

        public static ICommentProductAnalyticsRequest CreateCommentProductAnalyticsRequest(this IPelriRiaClient client)
        {
            return client.CreateCommentProductAnalyticsRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }

        public static ICommentProductAnalyticsRequest CreateCommentProductAnalyticsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var httpclient = client as PelriRiaClient;
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            return new CommentProductAnalyticsRequest(baseUrl, httpclient.ClientFactory, token);
        }

        public static IDownloadProductAnalyticsRequest CreateDownloadProductAnalyticsRequest(this IPelriRiaClient client)
        {
            return client.CreateDownloadProductAnalyticsRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }

        public static IDownloadProductAnalyticsRequest CreateDownloadProductAnalyticsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var httpclient = client as PelriRiaClient;
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            return new DownloadProductAnalyticsRequest(baseUrl, httpclient.ClientFactory, token);
        }

        public static IRatingProductAnalyticsRequest CreateRatingProductAnalyticsRequest(this IPelriRiaClient client)
        {
            return client.CreateRatingProductAnalyticsRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }

        public static IRatingProductAnalyticsRequest CreateRatingProductAnalyticsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var httpclient = client as PelriRiaClient;
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            return new RatingProductAnalyticsRequest(baseUrl, httpclient.ClientFactory, token);
        }

        public static IReadProductAnalyticsRequest CreateReadProductAnalyticsRequest(this IPelriRiaClient client)
        {
            return client.CreateReadProductAnalyticsRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }

        /// <summary>
        /// Read-product requests also default to the analytics address and follow the same token
        /// override.
        /// </summary>
        public static IReadProductAnalyticsRequest CreateReadProductAnalyticsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var httpclient = client as PelriRiaClient;
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            return new ReadProductAnalyticsRequest(baseUrl, httpclient.ClientFactory, token);
        }

        public static ISuggestAnalyticsRequest CreateSuggestAnalyticsRequest(this IPelriRiaClient client)
        {
            return client.CreateSuggestAnalyticsRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }

        public static ISuggestAnalyticsRequest CreateSuggestAnalyticsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var httpclient = client as PelriRiaClient;
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            return new SuggestAnalyticsRequest(baseUrl, httpclient.ClientFactory, token);
        }

        /// <summary>
        /// Even the Google request defaults to AnalyticsBaseUrl; no separate configured address
        /// exists for it here.
        /// </summary>
        public static IGoogleAnalyticsRequest CreateGoogleAnalyticsRequest(this IPelriRiaClient client)
        {
            return client.CreateGoogleAnalyticsRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }

        public static IGoogleAnalyticsRequest CreateGoogleAnalyticsRequest(this IPelriRiaClient client, string baseUrl)
        {
            var httpclient = client as PelriRiaClient;
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            return new GoogleAnalyticsRequest(baseUrl, httpclient.ClientFactory, token);
        }

        /// <summary>
        /// Data-studio requests also default to AnalyticsBaseUrl, so pointing them elsewhere needs
        /// the baseUrl overload below.
        /// </summary>
        public static IDataStudioRequest CreateDataStudioRequest(this IPelriRiaClient client)
        {
            return client.CreateDataStudioRequest(RestInternalConfig.Current.AnalyticsBaseUrl);
        }

        /// <summary>
        /// Same token choice as the other overloads: the client token, unless AnalyticsToken is
        /// non-empty.
        /// </summary>
        public static IDataStudioRequest CreateDataStudioRequest(this IPelriRiaClient client, string baseUrl)
        {
            var httpclient = client as PelriRiaClient;
            var token = client.GetToken();
            if (!string.IsNullOrEmpty(RestInternalConfig.Current.AnalyticsToken))
            {
                token = RestInternalConfig.Current.AnalyticsToken;
            }
            return new DataStudioRequest(baseUrl, httpclient.ClientFactory, token);
        }
    }
}
