/*
 * Bus command with no data; its type alone is the whole message.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Favorites.Commands
{
    public class LoadLocalFavorites : BusCommand
    {
    }
}
