/*
 * Bus command with no payload; sending it is the whole request.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Favorites.Commands
{
    public class LoadRemoteFavorites : BusCommand
    {
    }
}
