/*
 * A bus command carrying a product together with the user id it applies to.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Business.LastViews.Commands
{
    public class AddToLocalLastReadings : BusCommand
    {
        public ProductModel Product { get; set; }

        public int UserId { get; set; }
    }
}
