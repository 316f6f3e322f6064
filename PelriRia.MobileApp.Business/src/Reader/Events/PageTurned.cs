/*
 * Event raised when the reader turns a page. It records the user, product and format, the reading
 * progress as both an integer percent and a fractional position, a tracking id, and the ContentCFI
 * and IdRef locators.
 */
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Reader.Events
{
    public class PageTurned : Event
    {
        public int Percent { get; set; }
        public double PagePositionInBook { get; set; }
        public int ProductId { get; set; }
        public ProductExtension Format { get; set; }
        public int UserId { get; set; }
        public System.Guid TrackingId { get; set; }
        public string ContentCFI { get; set; }
        public string IdRef { get; set; }
    }
}
