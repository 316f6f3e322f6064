/*
 * Bus command carrying an array of product ids and no other data.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Rights.Commands
{

    public class RefreshRights : BusCommand
    {
        public int[] ProductsIds { get; set; }
    }
}
