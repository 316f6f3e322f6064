/*
 * Builds the command bus for the last-readings feature. Its constructor pairs each of five command
 * types with a handler type, such as AddToLocalLastReadings with AddToLocalLastReadingsHandler,
 * and the base CommandsBus receives the monitor and container.
 */
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.LastReadings.Bus.Handlers;

namespace PelriRia.MobileApp.LastReadings.Bus
{
    public class LastReadingsCommandBus : CommandsBus
    {
        public LastReadingsCommandBus(IMonitor monitor, IContainer container) : base(monitor, container)
        {
            Handle<LoadRemoteLastReadings, LoadRemoteLastReadingsHandler>();
            Handle<LoadLocalLastReadings, LoadLocalLastReadingsHandler>();
            Handle<LastReadingNotIntegrated, LastReadingNotIntegratedHandler>();
            Handle<AddToLocalLastReadings, AddToLocalLastReadingsHandler>();
            Handle<RemoveFromLocalLastReadings, RemoveFromLocalLastReadingsHandler>();
        }
    }
}
