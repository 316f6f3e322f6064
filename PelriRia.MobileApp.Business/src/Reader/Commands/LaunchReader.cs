/*
 * Bus command to start the reader on a file for a product, by default as the full book rather than
 * an extract.
 */
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Reader.Commands
{
    public class LaunchReader : BusCommand
    {
        public string Filename { get; set; }
        public ProductModel Product { get; set; }
        public bool IsExtract { get; set; } = false;
    }
}
