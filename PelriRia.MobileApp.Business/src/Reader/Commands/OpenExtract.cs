/*
 * Bus command asking to open a product's extract rather than its full book.
 */
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Reader.Commands
{
    public class OpenExtract : BusCommand
    {
        public ProductModel Product { get; set; }
    }
}
