/*
 * A bookmark record tied to a product and typed as Auto or User. Id and Date are nullable, while
 * Progress and PageNumber are value types that default to zero when not set.
 */
using static PelriRia.Rest.Internal.Accounts.Models.v1.AccountBookmarkType;
using System;

namespace PelriRia.Rest.Internal.Accounts.Models.v1 {
    public class AccountBookmarkModel
    {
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
