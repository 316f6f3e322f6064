/*
 * Handles an AccountCreated event in a fixed order. It first records a sign-up with the analytics
 * and tracking services. It then sends commands to refresh rights and to reload offlines,
 * favorites and last readings from the remote side, and awaits the account's registration
 * tracking. Finally it waits three seconds before asking for the home products to be reloaded. The
 * constructor only stores the injected services.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Events;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.Favorites.Commands;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.Business.Offlines.Commands;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.Business.Tracking.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.HomePage.Bus;

namespace PelriRia.MobileApp.Authentication.Bus.Handlers
{
    public class AccountCreatedHandler : IEventHandler<AccountCreated>
    {
        readonly IMessageSender messageSender;
        readonly IAccountProvider AccountProvider;
        readonly IMobileAppTracker MobileAppTracker;
        readonly IAccountService AccountService;
        readonly IAnalyticService analyticService;

        public AccountCreatedHandler(
            IMessageSender messageSender, 
            IAccountProvider AccountProvider, 
            IMobileAppTracker MobileAppTracker, 
            IAccountService AccountService,
            IAnalyticService analyticService)
        {
            this.messageSender = messageSender;
            this.AccountProvider = AccountProvider;
            this.MobileAppTracker = MobileAppTracker;
            this.AccountService = AccountService;
            this.analyticService = analyticService;
        }

        public async Task Handle(AccountCreated message)
        {
            // Reads CurrentAccount.UserName, so the account provider must already hold the new
            // account when this event is handled; a null CurrentAccount would throw here.
            analyticService.SendEvent("Authentification", "SignUp", AccountProvider.CurrentAccount.UserName, 1L);
            MobileAppTracker.MeasureAction("CreateAccount");

            // These four commands are sent one after another before the registration tracking call
            // is awaited.
            messageSender.Send(new RefreshAllRights());
            messageSender.Send(new LoadRemoteOfflines());
            messageSender.Send(new LoadRemoteFavorites());
            messageSender.Send(new LoadRemoteLastReadings());
            
            await AccountService.SetAccountRegisterTracking();

            // The home products are requested only after SetAccountRegisterTracking completes and
            // three more seconds pass, so Handle takes at least three seconds to finish.
            await Task.Delay(TimeSpan.FromSeconds(3));
            messageSender.Send(new LoadRemoteHomeProducts());
        }
    }
}
