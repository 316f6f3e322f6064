/*
 * Subscribes the three offline event handlers, for removal, addition and download start, on the
 * base events bus. Each subscription is given Filter, which resolves to the current network
 * availability. The consumption retry delay is set to 200 ms.
 */
using System;
using System.Threading.Tasks;

using PelriRia.MobileApp.Business.Offlines.Events;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;
using PelriRia.MobileApp.OfflinesPage.Bus.Handlers;

namespace PelriRia.MobileApp.OfflinesPage.Bus
{
    public class OfflinesEventsBus : EventsBus
    {
        private readonly INetworkStatusService network;
        public OfflinesEventsBus(IEventsStorageFactory storageFactory, IContainer container, IMonitor monitor, INetworkStatusService network) : base(storageFactory, monitor, container)
        {
            this.network = network;
            // The base bus's retry interval for consuming events is set to 200 ms.
            ConsumptionRetryDelay = TimeSpan.FromMilliseconds(200);
            
            try
            {
                Subscribe<OfflineRemoved, OfflineRemovedHandler>(Filter);
                Subscribe<OfflineAdded, OfflineAddedHandler>(Filter);
                Subscribe<OfflineDownloadStarted, OfflineDownloadStartedHandler>(Filter);
            }
            catch (Exception e)
            {
                ErrorReportingUtility.Report(e);
                // The error is reported and then rethrown, so construction fails instead of
                // yielding a bus with only some subscriptions.
                throw;
            }
        }

        /// <summary>
        /// Returns the network availability check, and this result gates each subscribed handler.
        /// </summary>
        private async Task<bool> Filter()
        {
            var r = await network.IsNetworkAvailable();
            return r;
        }
    }
}
