/*
 * Turns tracking events into calls on ITrackingService. TrackingSerializer uses reflection to copy
 * an event's properties into a name-to-value dictionary. The generic handler sends any
 * TrackingEvent as an action named after its runtime type, and ProductPageViewedHandler sends the
 * same serialized fields with a page view. Every handler uses the account's tracking id and adds
 * AccountId when someone is signed in, falls back to the anonymous id otherwise, and sends only
 * when Config.EnableSegment is on.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Infrastructure;
using PelriRia.MobileApp.EventSourcing.Messaging;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Tracking.Events;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Helpers;

namespace PelriRia.MobileApp.Tracking
{
    /// <summary>
    /// Reflects over the static type T, so for an instance of a subclass only T's own properties
    /// are read.
    /// </summary>
    public class TrackingSerializer<T>
    {
        public Dictionary<string, object> Serialize(T eventModel)
        {
            var type = typeof(T);
            // DeclaringType == type keeps only properties declared on T itself and leaves out
            // those inherited from base classes.
            var properties = type.GetRuntimeProperties()
                    .Where(p => p.DeclaringType == type)
                    .ToDictionary(p => p.Name, p => p.GetValue(eventModel));
            return properties;
        }
    }

    public class TrackingEventHandler<T> : IEventHandler<T>
        where T : TrackingEvent
    {
        readonly IAccountProvider AccountProvider;
        readonly ITrackingService TrackingService;

        public TrackingEventHandler(IAccountProvider AccountProvider, ITrackingService TrackingService)
        {
            this.AccountProvider = AccountProvider;
            this.TrackingService = TrackingService;
        }

        public async Task Handle(T message)
        {
			var serializer = new TrackingSerializer<T>();
			Dictionary<string, object> properties = serializer.Serialize(message);
			string trackingId = "";
			// The action name comes from the runtime type, while the properties come from T, so
			// the two can differ for a subclass.
			var actionName = message.GetType().Name;
            if (AccountProvider.IsAuthenticated)
            {
                trackingId = AccountProvider.CurrentAccount.TrackingId.ToString();
                // Add throws if the serialized event already has a property named AccountId, so
                // event types must not declare one.
                properties.Add("AccountId", AccountProvider.CurrentAccount.Id);
            }
            else if (Config.EnableSegment)
                trackingId = TrackingService.AnonymousTrackingId.ToString();

            if (Config.EnableSegment)
            {
				TrackingService.SendAction(trackingId, actionName, message.Timestamp, properties);
			}
            // The work above runs synchronously; the yield only makes the returned task complete
            // asynchronously.
            await Task.Yield();
        }
    }

    /// <summary>
    /// Sends a page view without serializing the event; properties stay null for anonymous users
    /// and hold only AccountId when someone is signed in.
    /// </summary>
    public class PageViewedHandler : IEventHandler<PageViewed>
    {
        IAccountProvider AccountProvider;
        ITrackingService TrackingService;

        public PageViewedHandler(IAccountProvider accountProvider, ITrackingService TrackingService)
        {
            AccountProvider = accountProvider;
            this.TrackingService = TrackingService;
        }
        public async Task Handle(PageViewed message)
        {
            string trackingId = "";            
            Dictionary<string, object> properties = null;
            if (AccountProvider.IsAuthenticated)
            {
                trackingId = AccountProvider.CurrentAccount.TrackingId.ToString();
                properties = new Dictionary<string, object>();
                properties.Add("AccountId", AccountProvider.CurrentAccount.Id);
            }
            else if (Config.EnableSegment)
                trackingId = TrackingService.AnonymousTrackingId.ToString();
            
            if(Config.EnableSegment)
                TrackingService.SendPage(trackingId, message.PageName, message.Timestamp, properties);
			await Task.Yield();
        }
    }

	/// <summary>
	/// Like PageViewedHandler, but attaches the event's own serialized properties, plus AccountId
	/// when someone is signed in.
	/// </summary>
	public class ProductPageViewedHandler : IEventHandler<ProductPageViewed>
	{
		IAccountProvider AccountProvider;
		ITrackingService TrackingService;

		public ProductPageViewedHandler(IAccountProvider accountProvider, ITrackingService TrackingService)
		{
			AccountProvider = accountProvider;
			this.TrackingService = TrackingService;
		}
		public async Task Handle(ProductPageViewed message)
		{
			var serializer = new TrackingSerializer<ProductPageViewed>();
			Dictionary<string, object> properties = serializer.Serialize(message);
			string trackingId = "";
			if (AccountProvider.IsAuthenticated)
			{
				trackingId = AccountProvider.CurrentAccount.TrackingId.ToString();
				properties.Add("AccountId", AccountProvider.CurrentAccount.Id);
			}
			else if (Config.EnableSegment)
				trackingId = TrackingService.AnonymousTrackingId.ToString();

			if (Config.EnableSegment)
				TrackingService.SendPage(trackingId, message.PageName, message.Timestamp, properties);
			await Task.Yield();
		}
	}
}
