/*
 * Holds a bookmark or note placed in a product, as listed by, and posted to, the bookmark
 * endpoints of MobileAppRequest.
 */
using System;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.MobileApp.Models
{

    public class BookmarkModel
    {
        /// <summary>
        /// Nullable, so a bookmark can be posted without an Id.
        /// </summary>
        public int? Id { get; set; }

        public AccountBookmarkType Type { get; set; }

        public int ProductId { get; set; }

        public string IdRef { get; set; }

        public string Note { get; set; }

        public string ContentCFI { get; set; }

        public DateTime? Date { get; set; }

        public decimal Progress { get; set; }

        public int PageNumber { get; set; }
    }
}
