/*
 * A shelf of products with an id and title; TotalCount is kept apart from Products, so it may
 * differ from the list's length.
 */
using System;
using System.Collections.Generic;

namespace PelriRia.Rest.MobileApp.Models
{
    public class ShelfPushContentModel
    {
        public Guid Id { get; set; }

        public string Title { get; set; }

        public List<ProductModel> Products { get; set; }

        public int TotalCount { get; set; }

        public int Order { get; set; }

        public string SelectionUrl { get; set; }
    }
}
