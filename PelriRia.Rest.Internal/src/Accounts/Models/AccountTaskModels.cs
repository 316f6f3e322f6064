/*
 * Data shapes for account tasks: the output returned by reads and writes, the search filter, and
 * the single input shared by create and update. Every search field is a string or a nullable
 * value, so any of them can be left unset. In the output, UpdateDate and TakenBy are nullable, so
 * a task may carry neither.
 */
using System;

namespace PelriRia.Rest.Internal.Accounts.Models
{
    public class AccountTaskOutput
    {
        public int TaskId { get; set; }
        public string Type { get; set; }
        public string State { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? UpdateDate { get; set; }
        public int AccountId { get; set; }
        public int? TakenBy { get; set; }
        public string Comment { get; set; }
    }

    public class AccountTaskSearchInput
    {
        public string Type { get; set; }
        public string State { get; set; }
        public int? AccountId { get; set; }
        public bool? AffectedTask { get; set; }
        public int? AffectedAccountId { get; set; }
    }

    public class AccountTaskUpdateInput
    {
        public string Type { get; set; }
        public string State { get; set; }
        public string Comment { get; set; }
        public int AccountId { get; set; }
        /// <summary>
        /// TaskId is a plain int, so it is carried on both create and update calls and defaults to
        /// 0 unless the caller sets it.
        /// </summary>
        public int TaskId { get; set; }
    }
}
