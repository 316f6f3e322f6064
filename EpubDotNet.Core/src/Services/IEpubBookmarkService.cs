/*
 * Lists, upserts and deletes bookmarks for a product id. UpsertBookmark returns a bookmark model,
 * and DeleteBookmark returns a bool.
 */
using System.Collections.Generic;
using EpubDotNet.Core.Model;

namespace EpubDotNet.Core.Services
{
    public interface IEpubBookmarkService
    {
        IEnumerable<EpubBookmarkJsModel> GetBookmarks(int productId);

        EpubBookmarkJsModel UpsertBookmark(int productId, EpubBookmarkJsModel bookmark);

        bool DeleteBookmark(int productId, int bookmarkId);
    }
}
