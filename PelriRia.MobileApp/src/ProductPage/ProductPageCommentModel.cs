/*
 * Plain data for one comment shown on a product page: author name, image, date and text.
 */
using System;

namespace PelriRia.MobileApp.ProductPage
{
    public class ProductPageCommentModel
    {
        public string UserImageSource { get; set; }
        public string UserName { get; set; }
        public DateTime CommentDate { get; set; }
        public string Comment { get; set; }
    }
}
