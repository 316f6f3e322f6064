/*
 * Pairs a product kept offline with the date it was offlined.
 */
using System;

namespace PelriRia.Rest.MobileApp.Models
{
    public class OfflineModel
    {
        public DateTime OfflinedDate { get; set; }
        public ProductModel Product { get; set; }
    }
}
