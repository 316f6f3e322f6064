/*
 * Answers subscription questions for the current account by calling IMobileAppRequest and
 * returning the server's state.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.Rest.MobileApp;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.Business.Accounts.Subscription.Concretes
{
    public class SubscriptionManager : ISubscriptionManager
    {
        private readonly IMobileAppRequest mobileAppRequest;
       
        
        public SubscriptionManager(
            IMobileAppRequest mobileAppRequest
            )
        {
            this.mobileAppRequest = mobileAppRequest;
        }



        public async Task SendItunesReceiptId(string base64Receipt)
        {
            await Task.Yield();
        }

	    public async Task<bool> IsCurrentAccountSubscriber()
        {
            // Only the IsSubscriber flag of the returned state is kept; every call makes a new
            // request and nothing is cached.
            var results = await mobileAppRequest.GetSubscriptionStateAsync();

            return results.IsSubscriber;
        }

	    public async Task<AdditionnalRightsModel> GetCurrentAccountAdditionnalRight()
	    {
		    // The rights model from the server is returned as it is, without conversion.
		    var result = await mobileAppRequest.GetAdditionnalRightsStateAsync();

		    return result;
	    }

    }
}
