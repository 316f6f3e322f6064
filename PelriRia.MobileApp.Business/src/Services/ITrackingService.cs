namespace PelriRia.MobileApp.Business.Services
{
using System;
using System.Collections.Generic;

/// <summary>
/// Tracks users anonymously until they sign in, then links the anonymous id to the authenticated
/// one.
/// </summary>
public interface ITrackingService
{
    Guid AnonymousTrackingId { get; }

    /// <summary>
    /// Envoi des "interactions" des users.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionName"></param>
    /// <param name="timestamp"></param>
    /// <param name="properties"></param>
    void SendAction(string id, string actionName, DateTime timestamp, Dictionary<string, object> properties = null);

    /// <summary>
    /// Envoi des informations "navigations"
    /// </summary>
    /// <param name="id"></param>
    /// <param name="pageName"></param>
    /// <param name="timestamp"></param>
    /// <param name="properties"></param>
    void SendPage(string id, string pageName, DateTime timestamp, Dictionary<string, object> properties = null);

    /// <summary>
    /// Envoi des informations sur le Device. (Intialisation une seule fois)
    /// </summary>
    /// <param name="id"></param>
    /// <param name="timestamp"></param>
    void Identify(string id, DateTime timestamp);

    /// <summary>
    /// Switching from AnonymousTrackingId to a new AuthenticatedTrackingId
    /// </summary>
    /// <param name="anonymousId"></param>
    /// <param name="authenticatedId"></param>
    /// <param name="timestamp"></param>
    void Alias(string anonymousId, string authenticatedId, DateTime timestamp);

    /// <summary>
    /// Clears the anonymous tracking identifier.
    /// </summary>
    void ClearAnonymousTrackingId();

    /// <summary>
    /// Whether an anonymous id is currently held; ClearAnonymousTrackingId removes it.
    /// </summary>
    bool HasAnonymousTrackingId { get; }
}
}
