/*
 * Handles an Authenticated event. When Segment is enabled in Config, it links any anonymous
 * tracking id to the account's tracking id and then identifies the user. It then sends commands to
 * fetch subscription details, to sync the in-app subscription on Android for non-subscribers, and
 * to synchronize bookmarks.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Events;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Business.Accounts.Subscription.Commands;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks.Commands;
using PelriRia.MobileApp.Business.Helpers;

namespace PelriRia.MobileApp.Authentication.Bus.Handlers
{
    public class AuthenticatedHandler : IEventHandler<Authenticated>
    {
        readonly IMessageSender messageSender;
        readonly ITrackingService TrackingService;
        readonly IAccountProvider AccountProvider;
        readonly IOsDetector osDetector;

        public AuthenticatedHandler(
            IMessageSender messageSender,
            ITrackingService TrackingService,
            IAccountProvider AccountProvider,
            IOsDetector osDetector)
        {
            this.messageSender = messageSender;
            this.TrackingService = TrackingService;
            this.AccountProvider = AccountProvider;
            this.osDetector = osDetector;
        }

        public async Task Handle(Authenticated message)
        {
            if (Config.EnableSegment)
            {
                var trackingId = AccountProvider.CurrentAccount.TrackingId.ToString();

                // Alias runs before Identify, and only when an anonymous tracking id exists, so
                // that id is tied to the account's tracking id first.
                if (TrackingService.HasAnonymousTrackingId)
                    TrackingService.Alias(TrackingService.AnonymousTrackingId.ToString(), trackingId, DateTime.Now);

                TrackingService.Identify(trackingId, DateTime.Now);
            }

            messageSender.Send(new RetrieveSubscriptionDetails());

            // Only non-subscribers on Android get the in-app sync; for example, a subscriber on
            // Android skips it.
            if (!AccountProvider.CurrentAccount.IsSubscriber && osDetector.IsAndroid)
                messageSender.Send(new SyncSubscriptionWithInApp());

            messageSender.Send(new SynchronizeBookmarks());

            // The await on Task.Yield gives the async method an await after all commands are sent.
            await Task.Yield();
        }
    }
}
