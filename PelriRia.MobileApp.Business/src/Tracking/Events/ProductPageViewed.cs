/*
 * Extends PageViewed, so a product page view also carries PageName alongside the product name and
 * id.
 */
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Tracking.Events
{
    public class ProductPageViewed : PageViewed
    {
        public string ProductName { get; set; }
        public int ProductId { get; set; }
    }
}
