/*
 * Keeps a user's offline product list in step with the mobile app REST API. Reading returns the
 * server's offline entries as business models. As a side effect, it also publishes each product's
 * rights level in a SaveRights command through the message sender. Writing replays local add and
 * remove events against the server one at a time, in the order given.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.Rest;
using PelriRia.Rest.MobileApp;

namespace PelriRia.MobileApp.Business.Offlines.Services.Concretes
{
    public class OfflineRemoteService : IOfflineRemoteService
    {
        private readonly IAccountProvider accountProvider;
        private readonly ILibraryRequest libraryRequest;
        private readonly IMobileAppRequest mobileAppRequest;
        private readonly IMessageSender messageSender;

        public OfflineRemoteService(
            IAccountProvider accountProvider,
            ILibraryRequest libraryRequest,
            IMobileAppRequest mobileAppRequest,
            IMessageSender messageSender)
        {
            this.accountProvider = accountProvider;
            this.libraryRequest = libraryRequest;
            this.mobileAppRequest = mobileAppRequest;
            this.messageSender = messageSender;
        }

        public async Task<System.Collections.Generic.IEnumerable<OfflineModel>> GetOfflinesAsync(CurrentAccountModel account)
        {
            // The list is materialized so the rights pass and the returned projection both reuse
            // it without another request.
            var offlines = (await mobileAppRequest.GetOfflinesAsync()).ToList();

            // A reported error message or a 404 yields an empty result, and no rights are sent.
            // Other error states fall through and use whatever was returned.
            if (this.mobileAppRequest.Error != null && (this.mobileAppRequest.Error.Messages.Any() || this.mobileAppRequest.Error.StatusCode == 404))
            {
                return Enumerable.Empty<OfflineModel>();
            }

            // Rights carry the provider's current account id, while the returned models use the id
            // of the passed account.
            var userId = accountProvider.CurrentAccount.Id;
            var rightsModels = offlines.Select(f => new ProductRightsModel
            {
                UserId = userId,
                Level = f.Product.Right,
                ProductId = f.Product.Id
            }).ToList();
            messageSender.Send(new SaveRights() { RightsModels = rightsModels });
            // This is deferred: each product is converted when the caller enumerates, and
            // SkipAutoDownload is left false.
            return offlines.Select(f => new OfflineModel
            {
                OfflinedDate = f.OfflinedDate,
                Product = f.Product.ToBusinessProductModel(),
                UserId = account.Id
            });
        }

        public async Task PutOfflinesAsync(CurrentAccountModel account, System.Collections.Generic.IEnumerable<OfflineEvent> events)
        {
            // Calls are awaited one after another, so the server sees events in list order. Events
            // that are neither the added nor the removed subtype are skipped, and request errors
            // are not checked here.
            foreach (var evt in events)
            {
                if (evt is AddedToOfflineEvent)
                {
                    await mobileAppRequest.AddOfflinesAsync(evt.ProductId);
                }
                else if (evt is RemovedFromOfflineEvent)
                {
                    await mobileAppRequest.DeleteOfflinesAsync(evt.ProductId);
                }
            }
        }
    }
}
