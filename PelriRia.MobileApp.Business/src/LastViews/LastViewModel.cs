/*
 * One entry of a user's viewing history. LastViewRemoteService builds it from server data and sets
 * Integrated to true, leaving IsInFavorite false.
 */
using System;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Business.LastViews
{
    public class LastViewModel
    {
        public DateTime ViewDate { get; set; }

        public ProductModel Product { get; set; }

        public int UserId { get; set; }

        public bool IsInFavorite { get; set; }

        public bool Integrated { get; set; }


    }
}
