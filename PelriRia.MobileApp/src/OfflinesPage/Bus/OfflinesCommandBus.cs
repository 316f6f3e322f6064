/*
 * Maps three offline commands to their handler types on the base command bus: adding an entry,
 * loading the server list and loading the local list. The mappings are registered in the
 * constructor, so the bus is configured as soon as it is built.
 */
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;

namespace PelriRia.MobileApp.OfflinesPage.Bus
{
    public class OfflinesCommandBus : CommandsBus
    {
        public OfflinesCommandBus(IMonitor monitor, IContainer container) : base(monitor, container)
        {
            Handle<Business.Offlines.Commands.AddOffline, AddOfflineHandler>();
            Handle<Business.Offlines.Commands.LoadRemoteOfflines, LoadRemoteOfflinesHandler>();
            Handle<Business.Offlines.Commands.LoadLocalOfflines, LoadLocalOfflinesHandler>();
        }
    }
}
