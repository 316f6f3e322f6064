/*
 * Reads, deletes and upserts account bookmarks through the request layer. Bookmarks can be fetched
 * one at a time by id, all at once, or filtered by product id. The upsert call hands back an
 * AccountBookmarkModel.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;
using i = PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{
    public interface IAccountBookmarksRequest : IPelriRiaRequest
    {
        Task<AccountBookmarkModel> GetBookmarkByIdAsync(int id);
        Task<IEnumerable<AccountBookmarkModel>> GetBookmarksAsync();
        Task<IEnumerable<AccountBookmarkModel>> GetBookmarksByProductAsync(int productId);
        Task DeleteBookmarkAsync(int id);
        Task<AccountBookmarkModel> UpsertBookmarkAsync(AccountBookmarkModel bookmark);
    }
}
