/*
 * Bus command with no payload; only its type carries meaning.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Rights.Commands
{
    public class RefreshAllRights : BusCommand
    {
    }
}
