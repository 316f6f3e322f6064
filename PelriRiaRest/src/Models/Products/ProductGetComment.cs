/*
 * One comment: its id, text, post time and writer.
 */
using System;

namespace PelriRia.Rest.Models.Products
{
    public class ProductGetComment
    {
        public Guid Id { get; set; }

        public string Message { get; set; }

        public DateTime PostDate { get; set; }

        public ProductGetCommentWriter Writer { get; set; }
    }
}
