/*
 * A comment's writer; Id is nullable, so a writer may come without an id.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Models.Products
{
    public class ProductGetCommentWriter
    {
        public int? Id { get; set; }

        public string UserName { get; set; }

        public IEnumerable<ImageUrlOutput> AvatarUrls { get; set; }
    }
}
