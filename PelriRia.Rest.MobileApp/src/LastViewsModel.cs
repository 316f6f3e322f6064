/*
 * Pairs a recently viewed product with the date of that view.
 */
using System;

namespace PelriRia.Rest.MobileApp.Models
{
    public class LastViewsModel
    {
        public DateTime ViewDate { get; set; }
        public ProductModel Product { get; set; }
    }
}
