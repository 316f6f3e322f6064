/*
 * Bookmark kinds with fixed numeric values: Auto is 0 and User is 1.
 */
namespace PelriRia.Rest.Internal.Accounts.Models.v1 {
    public enum AccountBookmarkType {
        Auto = 0,
        User = 1
    }
}
