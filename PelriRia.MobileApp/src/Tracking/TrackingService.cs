/*
 * Keeps an anonymous tracking id that is created lazily. AnonymousTrackingId makes a new Guid on
 * the first read after construction or after a clear. HasAnonymousTrackingId reports whether an id
 * exists without creating one. Identify clears the id, so the next anonymous read gets a fresh
 * one.
 */
using System;
using System.Collections.Generic;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Helpers;
using PelriRia.MobileApp.Infrastructure;

namespace PelriRia.MobileApp.Tracking
{
    public class TrackingService : ITrackingService
    {
        private Guid _anonymousId;

        public Guid AnonymousTrackingId
        {
            get
            {
                // Guid.Empty marks "no id yet", so the id is created on the first read rather than
                // when the service is constructed.
                if (_anonymousId == Guid.Empty)
                    _anonymousId = Guid.NewGuid();
                return _anonymousId;
            }
        }

        public TrackingService()
        {
            _anonymousId = Guid.Empty;
        }

        public void ClearAnonymousTrackingId()
        {
            _anonymousId = Guid.Empty;
        }

        public bool HasAnonymousTrackingId
        {
            get { return _anonymousId != Guid.Empty; }
        }

        public void Alias(string anonymousId, string authenticatedId, DateTime timestamp)
        {
        }

        public void Identify(string id, DateTime timestamp)
        {
            // After an identify, a later anonymous event gets a new id rather than reusing the
            // earlier one.
            ClearAnonymousTrackingId();
        }

        public void SendAction(string id, string actionName, DateTime timestamp, Dictionary<string, object> properties = null)
        {
        }

        public void SendPage(string id, string pageName, DateTime timestamp, Dictionary<string, object> properties = null)
        {
        }
    }
}
