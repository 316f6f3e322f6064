/*
 * Provides a guest tracking Guid, with separate calls to initialize, read and forget it.
 */
using System;

namespace PelriRia.MobileApp.Business.Tracking.Services
{
    public interface IGuestTrackingIdProvider
    {
        Guid GetGuestTackingId();
        void ForgetGuestTackingId();
        void InitGuestTackingId();
    }
}
