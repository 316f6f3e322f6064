/*
 * A bus command with no fields; its type alone is the message.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Offlines.Commands
{
    public class LoadLocalOfflines : BusCommand
    {
    }
}
