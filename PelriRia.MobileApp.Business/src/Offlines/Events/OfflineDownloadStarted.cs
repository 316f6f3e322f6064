/*
 * An event carrying the product id and user id concerned.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Offlines.Events
{
    public class OfflineDownloadStarted : Event
    {
        public int ProductId { get; set; }

        public int UserId { get; set; }
    }
}
