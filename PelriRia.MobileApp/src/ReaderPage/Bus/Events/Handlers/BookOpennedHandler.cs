/*
 * Reacts to a BookOpened event by recording a "ReadProduct" action with the app tracker, but only
 * when an account is signed in. The work is synchronous, so a completed task is returned whether
 * or not tracking ran.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.LastViews.Services;
using PelriRia.MobileApp.Business.Reader.Events;
using PelriRia.MobileApp.Business.Tracking.Services;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.ReaderPage.Bus.Events.Handlers
{
    public class BookOpennedHandler : IEventHandler<BookOpened>
    {
        private readonly IMobileAppTracker mobileAppTracker;
        private readonly IAccountProvider accountProvider;
        private readonly ILastViewRemoteService remoteService;

        public BookOpennedHandler(IMobileAppTracker mobileAppTracker, IAccountProvider accountProvider,
            ILastViewRemoteService remoteService)
        {
            this.mobileAppTracker = mobileAppTracker;
            this.accountProvider = accountProvider;
            this.remoteService = remoteService;
        }

        public Task Handle(BookOpened message)
        {
            // Guard first: without an authenticated account the tracker is never reached.
            if (!accountProvider.IsAuthenticated)
                return Task.CompletedTask;

            var user = accountProvider.CurrentAccount;
            mobileAppTracker.MeasureAction("ReadProduct");

            return Task.CompletedTask;
        }
    }
}
