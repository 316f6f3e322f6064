/*
 * An ILogger that posts each message as a plain-text body to the logger path on
 * Config.ServiceMockingUrl. It sends nothing while that setting is null or empty. A new HttpClient
 * is built for each message, and the response is not read.
 */
using System;
using System.Net.Http;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;

namespace PelriRia.MobileApp.Business.Logging
{
    public class RemoteLogging : ILogger
    {
        IAccountProvider accountProvider;

        public RemoteLogging(IAccountProvider acc)
        {
            accountProvider = acc;
        }

        /// <summary>
        /// This is async void, so the caller resumes at the first await and can neither await
        /// completion nor see errors.
        /// </summary>
        public async void Log(string msg)
        {
            try
            {
            if (!string.IsNullOrEmpty(Config.ServiceMockingUrl))
            {

                HttpClientHandler handler = new HttpClientHandler();
                HttpClient httpClient = new HttpClient(handler);

                var url = $"{Config.ServiceMockingUrl}/logger";

                // Create the request
                var request = new HttpRequestMessage(HttpMethod.Post, url);
                // Guests post without authentication; signed-in users add their account token in
                // the YS-AUTH header.
                if (!accountProvider.IsGuestUser)
                    request.Headers.Add("YS-AUTH", accountProvider.CurrentAccount.Token.ToString());

                request.Content = new StringContent(msg);

                if (handler.SupportsTransferEncodingChunked())
                {
                    request.Headers.TransferEncodingChunked = true;
                }

                // Post to the server
                var response = await httpClient.SendAsync(request);
            }
            }
            catch (Exception)
            {
                // Logging must never bring down the app
            }
        }
    }
}
