/*
 * Event bus for the favourites page: it subscribes the removed, added and download-started events
 * to their handlers, all gated by the same network check, and sets a 200 ms consumption retry
 * delay on the base bus.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Favorites.Events;
using PelriRia.MobileApp.Business.Logging;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;
using PelriRia.MobileApp.FavoritesPage.Bus.Handlers;

namespace PelriRia.MobileApp.FavoritesPage.Bus
{
    public class FavoritesEventsBus : EventsBus
    {
        private readonly INetworkStatusService network;

        public FavoritesEventsBus(IEventsStorageFactory storageFactory, IContainer container, IMonitor monitor, INetworkStatusService network) : base(storageFactory, monitor, container)
        {
            this.network = network;
            ConsumptionRetryDelay = TimeSpan.FromMilliseconds(200);
            try
            {
                Subscribe<FavoriteRemoved, FavoriteRemovedHandler>(Filter);
                Subscribe<Business.Favorites.Events.FavoriteAdded, FavoriteAddedHandler>(Filter);
                Subscribe<FavoriteDownloadStarted, FavoriteDownloadStartedHandler>(Filter);
            }
            catch (Exception e)
            {
                // A failed subscription is reported and then rethrown, so the constructor fails
                // and no bus is returned with only part of its subscriptions.
                ErrorReportingUtility.Report(e);
                throw;
            }
        }

        /// <summary>
        /// Each of the three subscriptions uses this check; its result is whatever
        /// IsNetworkAvailable returns at the moment of the call, with nothing cached between calls.
        /// </summary>
        private async Task<bool> Filter()
        {
            // only process queue when network is available
            var result = await network.IsNetworkAvailable();
            return result;
        }
    }
}
