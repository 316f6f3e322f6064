/*
 * Bus command asking to open the full book of a product.
 */
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Reader.Commands
{
    public class OpenBook : BusCommand
    {
        public ProductModel Product { get; set; }
    }
}
