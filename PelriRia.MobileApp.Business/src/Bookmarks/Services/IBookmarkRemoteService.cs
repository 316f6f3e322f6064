namespace PelriRia.MobileApp.Business.Bookmarks.Services
{
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Bookmarks stored remotely for the current account.
/// </summary>
public interface IBookmarkRemoteService
{
    Task<bool> DeleteBookmarkAsync(BookmarkModel model);

    /// <summary>
    /// Gets the bookmarks for current account.
    /// </summary>
    /// <returns>The asynchronous task.</returns>
    Task<IEnumerable<BookmarkModel>> GetBookmarkAsync();

    Task<BookmarkModel> UpsertBookmarkAsync(BookmarkModel model);
}
}
