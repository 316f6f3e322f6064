using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using PelriRia.Rest;
using PelriRia.Rest.Cryptography;
using PelriRia.Rest.MobileApp;
using Xunit;

namespace PelriRia.Tests.Rest
{
    public class MobileAppRequestTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string baseUrl;
        private HttpListenerRequest received;
        private string receivedBody;

        public MobileAppRequestTests()
        {
            // Port 0 lets the OS choose a free port. The probe is stopped so that HttpListener can
            // bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end with "/". The client is given this same base URL.
            baseUrl = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(baseUrl);
            listener.Start();
        }

        public void Dispose() => listener.Close();

        /// <summary>Answers the next request with the given status and JSON body, keeping what was asked.</summary>
        private async Task Answer(int status, string json)
        {
            // Answers exactly one request. Each test starts this before the client call and awaits
            // it afterwards, so the listener is already waiting when the request arrives.
            var context = await listener.GetContextAsync();
            received = context.Request;
            using (var reader = new StreamReader(context.Request.InputStream))
                receivedBody = await reader.ReadToEndAsync();
            context.Response.StatusCode = status;
            var bytes = Encoding.UTF8.GetBytes(json);
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private class Sha256 : IHMAC
        {
            /// <summary>
            /// The test recomputes the expected signature with the same keyed HMAC-SHA256 that the
            /// client decorator is given.
            /// </summary>
            public byte[] ComputeHash(byte[] message, byte[] secretKey) => new HMACSHA256(secretKey).ComputeHash(message);
        }

        [Fact]
        public async Task SignInSendsPathAndQueryAndParsesAccount()
        {
            var request = new PelriRiaClient(baseUrl).CreateMobileAppRequest(baseUrl);
            var server = Answer(200, "{\"Id\":7,\"UserName\":\"ann\",\"Email\":\"ann@x.org\",\"Token\":\"t-7\",\"IsSubscriber\":true}");

            var account = await request.SignInAsync("ann@x.org", "p&ss word");
            await server;

            Assert.Equal("GET", received.HttpMethod);
            // RawUrl keeps the escaping, so this checks that query values are escaped: "@" as %40,
            // "&" as %26 and the space as %20.
            Assert.Equal("/v1/accounts/login?userName=ann%40x.org&password=p%26ss%20word", received.RawUrl);
            Assert.Equal(7, account.Id);
            Assert.Equal("t-7", account.Token);
            Assert.True(account.IsSubscriber);
            Assert.Empty(request.Error.Messages);
        }

        [Fact]
        public async Task CallAfterSetTokenCarriesTokenAndSignature()
        {
            var secret = Encoding.UTF8.GetBytes("secret");
            var client = new PelriRiaClient(() => new System.Net.Http.HttpClientHandler(), baseUrl,
                JaltaRelHMACHttpClientDecorator.GetBaseClientFactory(secret, 12, new Sha256()), null);
            client.SetToken("tok-1");
            var request = client.CreateMobileAppRequest(baseUrl);
            var server = Answer(204, "");

            await request.AddFavoritesAsync(42);
            await server;

            Assert.Equal("PUT", received.HttpMethod);
            Assert.Equal("/v2/library/favorites/42", received.RawUrl);
            Assert.Equal("tok-1", received.Headers["YS-Auth"]);
            // The expected signed text is the method, path, timestamp header, the 12 given to the
            // factory and the body, joined by "\n".
            var message = $"PUT\n/v2/library/favorites/42\n{received.Headers["X-Timestamp"]}\n12\n{receivedBody}";
            Assert.Equal(Convert.ToBase64String(new Sha256().ComputeHash(Encoding.UTF8.GetBytes(message), secret)), received.Headers["X-Signature"]);
        }

        [Fact]
        public async Task NotFoundLeavesResultEmptyAndStatus404()
        {
            var request = new PelriRiaClient(baseUrl).CreateMobileAppRequest(baseUrl);
            // The body is a JSON string. The expected error message is that string without its
            // quotes.
            var server = Answer(404, "\"No library\"");

            var favorites = await request.GetFavoritesAsync();
            await server;

            // A 404 gives an empty collection, not an exception, and the status and message are
            // kept in Error.
            Assert.Empty(favorites);
            Assert.Equal(404, request.Error.StatusCode);
            Assert.Equal("No library", request.Error.Messages.Single());
        }
    }
}
