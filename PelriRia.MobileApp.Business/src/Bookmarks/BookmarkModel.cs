/*
 * Local bookmark or note record with its position in a book (CFI, page, progress) and its sync
 * dates. BookmarkRemoteService maps it to and from the REST bookmark model.
 */
using System;

namespace PelriRia.MobileApp.Business.Bookmarks
{
    /// <summary>
    /// Represents a bookmark/note coming from PelriRia.MobileApp database
    /// </summary>
    public class BookmarkModel
    {
        private decimal _progress = 0;
        public int RowId { get; set; }
        public int UserId { get; set; }
        public int ProductId { get; set; }
        /// <summary>
        /// Server-side id. It stays null until UpsertBookmarkAsync copies back the id the server
        /// returns, and DeleteBookmarkAsync needs it to be set.
        /// </summary>
        public int? BookmarkId { get; set; }
        public string IdRef { get; set; }
        public string ContentCFI { get; set; }
        public string Note { get; set; }
        public bool Deleted { get; set; }
        public DateTime DateUpdate { get; set; }
        public DateTime DateSynchonized { get; set; }
        public int PageNumber { get; set; }
        public decimal Progress
        {
            get { return _progress; }
            set 
            { 
                _progress = value; 
            }
        }
        public BookmarkType Type { get; set; }

        /// <summary>
        /// Text for logs, with the ids and position fields.
        /// </summary>
        public override string ToString()
        {
            return $"ProductId: {ProductId}, BookMarkId : {BookmarkId}, RowId: {RowId}, Progress: {Progress}, PageNumber:{PageNumber}";
        }
    }
}
