/*
 * Bus command to read a locally stored book file for a product, together with a password for it.
 */
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Reader.Commands
{
    public class ReadLocalBook : BusCommand
    {
        public string Filename { get; set; }
        public ProductModel Product { get; set; }
        public string Password { get; set; }
    }
}
