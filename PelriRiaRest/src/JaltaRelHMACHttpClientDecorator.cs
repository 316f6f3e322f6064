using System;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using PelriRia.Rest.Cryptography;

namespace PelriRia.Rest
{
    /// <summary>
    /// Signs every request sent through the wrapped client. Headers: X-ApplicationId, X-Timestamp
    /// (Unix seconds, UTC) and X-Signature = base64 of the HMAC, keyed with the secret, of
    /// METHOD \n PathAndQuery \n timestamp \n application id \n body.
    /// </summary>
    public class JaltaRelHMACHttpClientDecorator : JaltaRelHttpClient
    {
        public const string ApplicationIdHeader = "X-ApplicationId";
        public const string TimestampHeader = "X-Timestamp";
        public const string SignatureHeader = "X-Signature";

        private readonly IJaltaRelHttpClient inner;
        private readonly byte[] secret;
        private readonly int applicationId;
        private readonly IHMAC hmac;

        public JaltaRelHMACHttpClientDecorator(IJaltaRelHttpClient inner, byte[] secret, int applicationId, IHMAC hmac)
            : base(inner.BaseClient)
        {
            this.inner = inner;
            this.secret = secret;
            this.applicationId = applicationId;
            this.hmac = hmac;
        }

        /// <summary>
        /// The base client factory for PelriRiaClient: a plain client over the handler, signed.
        /// </summary>
        public static Func<HttpMessageHandler, IJaltaRelHttpClient> GetBaseClientFactory(byte[] secret, int applicationId, IHMAC hmac)
        {
            return handler => new JaltaRelHMACHttpClientDecorator(new JaltaRelHttpClient(new HttpClient(handler)), secret, applicationId, hmac);
        }

        public override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption)
        {
            var body = request.Content != null ? await request.Content.ReadAsStringAsync().ConfigureAwait(false) : string.Empty;
            var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
            var appId = applicationId.ToString(CultureInfo.InvariantCulture);
            var message = request.Method.Method.ToUpperInvariant() + "\n" + request.RequestUri.PathAndQuery + "\n" + timestamp + "\n" + appId + "\n" + body;
            var signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(message), secret));

            request.Headers.Remove(ApplicationIdHeader);
            request.Headers.Remove(TimestampHeader);
            request.Headers.Remove(SignatureHeader);
            request.Headers.Add(ApplicationIdHeader, appId);
            request.Headers.Add(TimestampHeader, timestamp);
            request.Headers.Add(SignatureHeader, signature);

            return await inner.SendAsync(request, completionOption).ConfigureAwait(false);
        }
    }
}
