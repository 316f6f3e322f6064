/*
 * Sends analytics events through an events bus that handles them only while the network service
 * reports a connection. The base bus gets the storage factory, monitor and container. The
 * constructor then subscribes each event type with the same networkFilter delegate. That delegate
 * asks the stored network service for its status each time the bus calls it. Most events share the
 * generic TrackingEventHandler, while page views, product page views and subscriptions have their
 * own handlers.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Tracking.Events;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.EventSourcing.Persistence;

namespace PelriRia.MobileApp.Tracking
{
	/// <summary>
	/// Event bus for analytics events; every subscription goes through the same network check.
	/// </summary>
	public class TrackingEventBus : EventsBus
	{
		/// <summary>
		/// Read on every filter call rather than once, so availability reflects the moment an event
		/// is handled, not when the bus was built.
		/// </summary>
		readonly INetworkStatusService network;

		public TrackingEventBus(IEventsStorageFactory storageFactory, IMonitor monitor, IContainer container, INetworkStatusService network) : base(storageFactory, monitor, container)
		{
			// Set before the subscriptions so the field is already in place whenever the bus first
			// calls networkFilter.
			this.network = network;

			// Each handler is registered with networkFilter, so these events are only handled
			// while the network is available.
			Subscribe<PageViewed, PageViewedHandler>(networkFilter);
			Subscribe<ProductPageViewed, ProductPageViewedHandler>(networkFilter);
			// From here on, most events use the generic TrackingEventHandler closed over their own
			// type, so adding one means only a new Subscribe line.
			Subscribe<SignUpError, TrackingEventHandler<SignUpError>>(networkFilter);
			Subscribe<LoginError, TrackingEventHandler<LoginError>>(networkFilter);
			Subscribe<HasClickedOnSeeAllFromProductPage, TrackingEventHandler<HasClickedOnSeeAllFromProductPage>>(networkFilter);
			Subscribe<HasClickedOnSeeLessFromProductPage, TrackingEventHandler<HasClickedOnSeeLessFromProductPage>>(networkFilter);
			Subscribe<HasClickedOnNextArrowFromProductPage, TrackingEventHandler<HasClickedOnNextArrowFromProductPage>>(networkFilter);
			Subscribe<HasClickedOnPreviousArrowFromProductPage, TrackingEventHandler<HasClickedOnPreviousArrowFromProductPage>>(networkFilter);
			Subscribe<HasEnterRequestFromSearchEngine, TrackingEventHandler<HasEnterRequestFromSearchEngine>>(networkFilter);
			Subscribe<HasClickedOnExplorerPage, TrackingEventHandler<HasClickedOnExplorerPage>>(networkFilter);
			Subscribe<HasBookmarkedProductFromMyReadingsPage, TrackingEventHandler<HasBookmarkedProductFromMyReadingsPage>>(networkFilter);
			Subscribe<HasBookmarkedProductFromProductPage, TrackingEventHandler<HasBookmarkedProductFromProductPage>>(networkFilter);
			Subscribe<HasClickedOnProductFromSuggestShelf, TrackingEventHandler<HasClickedOnProductFromSuggestShelf>>(networkFilter);
			Subscribe<HasClickedOnProductFromShelf, TrackingEventHandler<HasClickedOnProductFromShelf>>(networkFilter);
			Subscribe<HasClickedOnRead, TrackingEventHandler<HasClickedOnRead>>(networkFilter);
			Subscribe<InstallationProductError, TrackingEventHandler<InstallationProductError>>(networkFilter);
			Subscribe<HasDeleteEbookFromMyReadingsPage, TrackingEventHandler<HasDeleteEbookFromMyReadingsPage>>(networkFilter);
			Subscribe<HasClickedOnMoreInfo, TrackingEventHandler<HasClickedOnMoreInfo>>(networkFilter);
			Subscribe<HasClickedOnFaq, TrackingEventHandler<HasClickedOnFaq>>(networkFilter);
			Subscribe<HasClickedOnLogOff, TrackingEventHandler<HasClickedOnLogOff>>(networkFilter);
			// The subscription handler records the product on account tracking, so that recording
			// also depends on the network check.
			Subscribe<Business.Accounts.Subscription.Events.HasSubscribed, SubscriptionManagement.HasSubscribedHandler>(networkFilter);
		}

		/// <summary>
		/// Asked by the bus before handling each tracking event; false means the event is not sent.
		/// </summary>
		private async Task<bool> networkFilter()
		{
			// Awaited on each call, so a connection lost between two events is seen for the second
			// one.
			return await network.IsNetworkAvailable();
		}
	}
}
