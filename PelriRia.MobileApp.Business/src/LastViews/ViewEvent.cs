/*
 * Base for view records: a product id and the time the view happened.
 */
using System;

namespace PelriRia.MobileApp.Business.LastViews
{
    public class ViewEvent
    {
        public int ProductId { get; set; }

        public DateTime EventDate { get; set; }
    }
}
