/*
 * Event bus for bookmark deletions and upserts, whose handlers push local changes to the server.
 * Both subscriptions pass the same Filter, an async check of network availability, to the base
 * Subscribe.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Bookmarks.Bus.Handlers;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Bookmarks.Events;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;

namespace PelriRia.MobileApp.Bookmarks.Bus
{
    public class BookmarkEventsBus : EventsBus
    {
        private readonly INetworkStatusService network;

        public BookmarkEventsBus(IEventsStorageFactory storageFactory, IContainer container, IMonitor monitor, INetworkStatusService network) : base(storageFactory, monitor, container)
        {
            this.network = network;
            // Sets the base bus's consumption retry delay to 200 ms before any subscription is
            // made.
            ConsumptionRetryDelay = TimeSpan.FromMilliseconds(200);

            try
            {
                Subscribe<BookmarkDeleted, BookmarkDeletedHandler>(Filter);
                Subscribe<BookmarkUpserted, BookmarkUpsertedHandler>(Filter);
            }
            catch (Exception e)
            {
                // A failure while subscribing is reported and then rethrown, so the constructor
                // never returns a bus with only part of its subscriptions.
                ErrorReportingUtility.Report(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the network service's answer unchanged: true when a network is available.
        /// </summary>
        private async Task<bool> Filter()
        {
            var networkAvailable = await network.IsNetworkAvailable();
            return networkAvailable;
        }
    }
}
