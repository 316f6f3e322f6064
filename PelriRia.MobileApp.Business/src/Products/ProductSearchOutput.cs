/*
 * Holds one search response: the matching products and the reported total count.
 */
using System.Collections.Generic;

namespace PelriRia.MobileApp.Business.Products
{
    public class ProductSearchOutput
    {
        public int TotalResults { get; set; }
        public IEnumerable<ProductModel> Products { get; set; }
    }
}
