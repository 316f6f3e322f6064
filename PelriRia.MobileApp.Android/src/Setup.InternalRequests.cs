using System;
using MvvmCross;
using PelriRia.MobileApp.Business.Accounts.Subscription;
using PelriRia.MobileApp.Business.Accounts.Subscription.Concretes;
using PelriRia.MobileApp.Business.Services;
using PelriRia.Rest;

namespace PelriRia.MobileApp.Android
{
    public partial class Setup
    {
        /// <summary>
        /// Registers the internal API requests. Like the REST requests, each resolve asks the client
        /// factory for a new client, so the request carries the token of the account signed in then;
        /// the requests themselves are made by IPelririaInternalRequestFactory.
        /// </summary>
        private static void RegisterInternalRequests()
        {
            Func<IPelriRiaClient> client = () => Mvx.IoCProvider.Resolve<IPelriRiaClientFactory>().Create();
            Func<IPelririaInternalRequestFactory> requests = () => Mvx.IoCProvider.Resolve<IPelririaInternalRequestFactory>();

            Mvx.IoCProvider.RegisterType(() => requests().CreateViewProductAnalyticsRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateAnalyticsRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateCommentProductAnalyticsRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateDownloadProductAnalyticsRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateRatingProductAnalyticsRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateReadProductAnalyticsRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateGoogleAnalyticsRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateAccountDeviceRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateAccountFacebookRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateAffiliatesRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateCmsRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateReportingRequest(client()));
            Mvx.IoCProvider.RegisterType(() => requests().CreateSuggestsRequest(client()));

            // The store subscription request has no client extension: it is built over the same
            // client's address, HTTP clients and token.
            Mvx.IoCProvider.RegisterType<IInAppSubscriptionRequest>(() =>
            {
                var pelriRiaClient = (PelriRiaClient)client();
                return new InAppSubscriptionRequest(pelriRiaClient.BaseUrl, pelriRiaClient.ClientFactory, pelriRiaClient.GetToken());
            });
        }
    }
}
