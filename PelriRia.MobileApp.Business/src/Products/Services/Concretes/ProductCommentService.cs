/*
 * Fetches a page of comments for a product and maps each remote record to the app's comment model.
 * For each author it chooses the avatar with the smallest width.
 */
using System.Threading.Tasks;
using System.Linq;
using PelriRia.Rest;
using System;

namespace PelriRia.MobileApp.Business.Products.Services.Concretes
{
    public class ProductCommentService : IProductCommentService
    {
        private readonly IProductCommentRequest commentRequest;

        public ProductCommentService(IProductCommentRequest commentRequest)
        {
            this.commentRequest = commentRequest;
        }
        public async Task<ProductCommentOutputModel> GetProductCommentsAsync(int productId, int skip, int take)
        {
            var result = await this.commentRequest.GetCommentsAsync(productId, skip, take);
            // Comments is a lazy Select, so the mapping reruns each time the result is enumerated.
            // A missing writer id becomes 0, and an author with no avatars gets a null image.
            return new ProductCommentOutputModel
            {
                Count = result.Count,
                Comments = result.Comments.Select(c => new ProductCommentModel
                {
                    Comment = c.Message,
                    CommentDate = c.PostDate,
                    Id = c.Id,
                    User = new ProductCommentUserModel
                    {
                        Id = c.Writer.Id.GetValueOrDefault(),
                        UserName = c.Writer.UserName,
                        ImageSource = c.Writer.AvatarUrls.OrderBy(d => d.Width).Select(d => d.Url).FirstOrDefault()
                    }
                })
            };
        }
    }
}
