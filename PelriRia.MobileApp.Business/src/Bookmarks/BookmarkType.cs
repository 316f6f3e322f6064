/*
 * Separates automatic bookmarks from bookmarks the user places.
 */
namespace PelriRia.MobileApp.Business.Bookmarks
{
public enum BookmarkType
{
    Auto,
    User,
}
}
