/*
 * Result of TagsRequest.Search: the returned tags plus a TotalResult count.
 */
using System.Collections.Generic;
using PelriRia.Rest.Models.Products;

namespace PelriRia.Rest.Internal.Tags.Models
{
    public class SearchTagOutputModel
    {
        public IEnumerable<ProductGetTag> Tags { get; set; }

        public int TotalResult { get; set; }
    }
}
