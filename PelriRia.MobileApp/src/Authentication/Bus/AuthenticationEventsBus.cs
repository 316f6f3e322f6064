/*
 * Event bus that routes AccountCreated events to AccountCreatedHandler and Authenticated events to
 * AuthenticatedHandler. Both subscriptions are made in the constructor, so they are in place as
 * soon as the bus exists, and the storage factory, monitor and container go unchanged to the base
 * EventsBus.
 */
using PelriRia.MobileApp.Authentication.Bus.Handlers;
using PelriRia.MobileApp.Business.Accounts.Events;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;

namespace PelriRia.MobileApp.Authentication.Bus
{
    public class AuthenticationEventsBus : EventsBus
    {
        public AuthenticationEventsBus(IEventsStorageFactory storageFactory, IMonitor monitor, IContainer container) : base(storageFactory, monitor, container)
        {
            Subscribe<AccountCreated, AccountCreatedHandler>();
            Subscribe<Authenticated, AuthenticatedHandler>();
        }
    }
}
