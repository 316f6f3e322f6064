/*
 * Records one product view by an account, posted by SendViewProductStatsAsync.
 */
using System;

namespace PelriRia.Rest.MobileApp.Models
{
    public class ProductViewModel
    {
        public int AccountId { get; set; }
        public int ProductId { get; set; }

        public Guid TrackingId { get; set; }

        public DateTime ActionDate { get; set; }
    }
}
