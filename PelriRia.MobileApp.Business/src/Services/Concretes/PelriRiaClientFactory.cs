/*
 * Builds a new REST client on each call from a native HTTP message handler, the configured service
 * URL, and an HMAC-signing base client made from the UTF-8 bytes of the configured secret and the
 * application id. It also adds a user agent with the app version and, when an account is signed
 * in, its token.
 */
using ModernHttpClient;
using System;
using System.Text;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.Rest;
using PelriRia.Rest.Cryptography;

namespace PelriRia.MobileApp.Business.Services.Concretes
{
    public class PelriRiaClientFactory : IPelriRiaClientFactory
    {
        private readonly IOsDetector os;
        private readonly IHMAC hmac;
        private readonly IAccountProvider accountProvider;

        public PelriRiaClientFactory(IOsDetector os, IHMAC hmac, IAccountProvider accountProvider)
        {
            this.hmac = hmac;
            this.accountProvider = accountProvider;
            this.os = os;
        }

        public IPelriRiaClient Create()
        {
            // This is a static setting, so every call resets the shared default to ten seconds
            // before the client is built.
            PelriRiaClient.DefaultTimeout = TimeSpan.FromSeconds(10);

            byte[] secret = Encoding.UTF8.GetBytes(Config.SecretKey);

            var client = new PelriRiaClient(() => new NativeMessageHandler(),
                Config.GetServiceUrl(),
                JaltaRelHMACHttpClientDecorator.GetBaseClientFactory(secret, Config.ApplicationId, hmac),
                null);
            client.AddUserAgent("PelriRia.MobileApp", Config.GetAppVersion(os));
            // Without a current account, the client is returned with no token set.
            if (accountProvider.CurrentAccount != null)
                client.SetToken(accountProvider.CurrentAccount.Token);
            return client;
        }
    }
}
