using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace PelriRia.Rest
{
    /// <summary>
    /// Holds the service address and the account token, and makes the HTTP clients the requests
    /// use: ClientFactory lends pooled clients, SimpleClientFactory makes a fresh one each call.
    /// </summary>
    public class PelriRiaClient : IPelriRiaClient
    {
        private readonly Func<HttpMessageHandler> handlerFactory;
        private readonly Func<HttpMessageHandler, IJaltaRelHttpClient> baseClientFactory;
        private readonly Func<IJaltaRelHttpClient, IJaltaRelHttpClient> clientDecorator;
        private readonly ConcurrentBag<IJaltaRelHttpClient> pool = new ConcurrentBag<IJaltaRelHttpClient>();
        private readonly List<ProductInfoHeaderValue> userAgents = new List<ProductInfoHeaderValue>();
        private string token;

        /// <summary>
        /// Timeout of every client made after it is set.
        /// </summary>
        public static TimeSpan DefaultTimeout { get; set; } = TimeSpan.FromSeconds(100);

        public PelriRiaClient(string baseUrl)
            : this(() => new HttpClientHandler(), baseUrl, null, null)
        {
        }

        /// <param name="baseClientFactory">Makes the client over a handler; null for a plain client.</param>
        /// <param name="clientDecorator">Wraps each client made; null for none.</param>
        public PelriRiaClient(Func<HttpMessageHandler> handlerFactory, string baseUrl,
            Func<HttpMessageHandler, IJaltaRelHttpClient> baseClientFactory,
            Func<IJaltaRelHttpClient, IJaltaRelHttpClient> clientDecorator)
        {
            this.handlerFactory = handlerFactory;
            this.baseClientFactory = baseClientFactory;
            this.clientDecorator = clientDecorator;
            BaseUrl = baseUrl;
            ClientFactory = () => new DisposableClient(pool.TryTake(out var client) ? client : NewClient(), pool.Add);
            SimpleClientFactory = NewClient;
        }

        public string BaseUrl { get; }

        public Func<DisposableClient> ClientFactory { get; }

        public Func<IJaltaRelHttpClient> SimpleClientFactory { get; }

        public string GetToken()
        {
            return token;
        }

        public void SetToken(string token)
        {
            this.token = token;
        }

        public void AddUserAgent(string product, string version)
        {
            lock (userAgents)
                userAgents.Add(new ProductInfoHeaderValue(product, version));
        }

        private IJaltaRelHttpClient NewClient()
        {
            var handler = handlerFactory();
            var client = baseClientFactory != null
                ? baseClientFactory(handler)
                : new JaltaRelHttpClient(new HttpClient(handler));
            client.BaseClient.Timeout = DefaultTimeout;
            lock (userAgents)
                foreach (var userAgent in userAgents)
                    client.DefaultRequestHeaders.UserAgent.Add(userAgent);
            return clientDecorator != null ? clientDecorator(client) : client;
        }
    }
}
