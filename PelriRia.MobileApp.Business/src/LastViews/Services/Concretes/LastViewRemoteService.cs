/*
 * Syncs a user's viewing history with the server. GetLastViewedAsync fetches the history by the
 * account's TrackingId, sends a SaveRights command with each product's right level, and returns
 * the entries as integrated LastViewModel objects. PutLastViewed handles view events in order: it
 * deletes a view for each RemoveViewEvent and posts a view stat for each other event. Both methods
 * detect a failed request by reading mobileAppRequest.Error right after the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.Rest.Internal.Analytics;
using PelriRia.Rest.MobileApp;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.Business.LastViews.Services.Concretes
{
    public class LastViewRemoteService : ILastViewRemoteService
    {
        private readonly IAccountProvider accountProvider;
        private readonly IMobileAppRequest mobileAppRequest;
        private readonly IViewProductAnalyticsRequest analyticsRequest;
        private readonly IMessageSender messageSender;

        public LastViewRemoteService(IAccountProvider accountProvider,
            IMobileAppRequest mobileAppRequest,
            IViewProductAnalyticsRequest analyticsRequest,
            IMessageSender messageSender)
        {
            this.accountProvider = accountProvider;
            this.mobileAppRequest = mobileAppRequest;
            this.analyticsRequest = analyticsRequest;
            this.messageSender = messageSender;
        }

        public async Task<IEnumerable<LastViewModel>> GetLastViewedAsync(CurrentAccountModel account)
        {
            try
            {
                var recentlyReadingModel = (await mobileAppRequest.GetLastViewsAsync(account.TrackingId)).ToList();

                // An error reported by the request is turned into an exception, so it takes the
                // catch path below and yields an empty result.
                if (mobileAppRequest.Error != null && mobileAppRequest.Error.Messages.Any())
                    throw new Exception("Error while loading lastviewed " + mobileAppRequest.Error.Messages.First());

                var userId = accountProvider.CurrentAccount.Id;

                // Rights are tagged with the provider's current account id, while the returned
                // models use the id of the account passed in.
                var rightsModels = recentlyReadingModel.Select(f => new ProductRightsModel { UserId = userId, Level = f.Product.Right, ProductId = f.Product.Id }).ToList();

                messageSender.Send(new SaveRights { RightsModels = rightsModels });

                return recentlyReadingModel.Select(l => new LastViewModel
                {
                    UserId = account.Id,
                    Product = l.Product.ToBusinessProductModel(),
                    ViewDate = l.ViewDate,
                    Integrated = true
                }).ToList();
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }

            // Every failure ends here after being reported, so callers get an empty sequence and
            // cannot tell an error from an empty history.
            return new LastViewModel[0];
        }

        public async Task PutLastViewed(CurrentAccountModel account, IEnumerable<ViewEvent> vevents)
        {
            foreach (var item in vevents)
            {
                // Removals go to the analytics request and skip both the stat post and the error
                // check that follow.
                if (item is RemoveViewEvent)
                {
                    await analyticsRequest.DeleteLastViewProductByUserAsync(account.TrackingId, item.ProductId);
                    continue;
                }

                await mobileAppRequest.SendViewProductStatsAsync(new ProductViewModel { 
                    AccountId = account.Id, 
                    ActionDate = item.EventDate, 
                    ProductId=item.ProductId,
                    TrackingId = account.TrackingId
                }).ConfigureAwait(false);

                // Checked after each post, so a failed stat sends one LastReadingNotIntegrated for
                // that product and the loop continues. Exceptions are not caught, so one stops all
                // remaining events.
                if (mobileAppRequest.Error != null && mobileAppRequest.Error.Messages.Any())
                    messageSender.Send(new LastReadingNotIntegrated { ProductId = item.ProductId });
            };
        }
    }
}
