/*
 * Declares an empty event type that derives from the event-sourcing messaging Event base class.
 */
namespace PelriRia.MobileApp.Business.Accounts.Events
{
using PelriRia.MobileApp.EventSourcing.Messaging;

public class Authenticated : Event
{
}
}
