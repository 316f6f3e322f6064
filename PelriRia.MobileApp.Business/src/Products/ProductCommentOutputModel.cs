/*
 * Holds one page of a product's comments, each with its text, date and author summary. Count is
 * copied from the request result rather than computed from Comments.
 */
using System.Collections.Generic;

namespace PelriRia.MobileApp.Business.Products
{
    public class ProductCommentOutputModel
    {
        public IEnumerable<ProductCommentModel> Comments { get; set; }
        public int Count { get; set; }
    }

    public class ProductCommentUserModel
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string ImageSource { get; set; }
    }

    public class ProductCommentModel
    {
        public System.Guid Id { get; set; }
        public string Comment { get; set; }
        public System.DateTime CommentDate { get; set; }
        public ProductCommentUserModel User { get; set; }
    }
}
