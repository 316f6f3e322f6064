/*
 * Builds the reader's event bus: its constructor subscribes one handler per reader event. The
 * BookOpened and PageRead subscriptions are given a filter that checks network availability
 * through the device specializations, while PageTurned is subscribed without one.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Reader.Events;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;
using PelriRia.MobileApp.ReaderPage.Bus.Events.Handlers;

namespace PelriRia.MobileApp.ReaderPage.Bus.Events
{
    public class ReaderEventsBus : EventsBus
    {
        private readonly IDeviceSpecializations deviceSpecializations;

        public ReaderEventsBus(IEventsStorageFactory storageFactory, IMonitor monitor, IContainer container, IDeviceSpecializations deviceSpecializations) : base(storageFactory, monitor, container)
        {
            this.deviceSpecializations = deviceSpecializations;
            Subscribe<PageTurned, PageTurnedHandler>();
            Subscribe<BookOpened, BookOpennedHandler>(Filter);
            Subscribe<PageRead, PageReadHandler>(Filter);
        }

        /// <summary>
        /// Wraps the asynchronous network check as the predicate passed to both filtered
        /// subscriptions.
        /// </summary>
        private async Task<bool> Filter()
        {
            return await deviceSpecializations.NetworkStatus.IsNetworkAvailable();
        }

    }
}
