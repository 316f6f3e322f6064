using System.Collections.Generic;

namespace PelriRia.Rest.Models.Products
{
    /// <summary>
    /// One page of a product's comments, with the total count.
    /// </summary>
    public class ProductGetCommentsModel
    {
        public int Count { get; set; }

        public IEnumerable<ProductGetComment> Comments { get; set; }
    }
}
