/*
 * Contract for deleting a bookmark by id and inserting or updating one from a model.
 */
using PelriRia.MobileApp.Business.Bookmarks;

namespace PelriRia.MobileApp.Bookmarks.Services
{
    public interface IBookmarkService
    {
        bool DeleteBookmark(int id);
        void UpsertBookmark(BookmarkModel model);
    }
}
