/*
 * Builds the event bus for the last-readings feature. It subscribes handlers for the removed-from
 * and added-to last-readings events, and gives both subscriptions the same filter, which reports
 * whether the network is currently available.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.LastViews.Events;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;
using PelriRia.MobileApp.LastReadings.Bus.Handlers;

namespace PelriRia.MobileApp.LastReadings.Bus
{
    public class LastReadingsEventBus : EventsBus
    {
        private readonly IAccountProvider accountProvider;
        private readonly INetworkStatusService network;

        public LastReadingsEventBus(IEventsStorageFactory storageFactory, IMonitor monitor, IContainer container, IAccountProvider accountProvider, INetworkStatusService network) : base(storageFactory, monitor, container)
        {
            this.accountProvider = accountProvider;
            this.network = network;
            Subscribe<RemovedFromLastReadings, RemovedFromLastReadingsHandler>(Filter);
            Subscribe<LastReadingAdded, LastReadingAddedHandler>(Filter);
        }

        /// <summary>
        /// Queries the network status service on every call, so the result reflects the state at
        /// that moment rather than at construction.
        /// </summary>
        private async Task<bool> Filter()
        {
            return await network.IsNetworkAvailable();
        }
    }
}
