/*
 * Event carrying a product model, a user id, a date and a flag named LoadRemote, all set by
 * whoever publishes it.
 */
using System;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business
{
    public class LastReadingAdded : Event
    {
        public ProductModel Product { get; set; }
        public int UserId { get; set; }
        public DateTime Date { get; set; }
        public bool LoadRemote { get; set; }
    }
}
