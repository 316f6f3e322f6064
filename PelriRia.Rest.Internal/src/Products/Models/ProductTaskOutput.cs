/*
 * Product task as returned by the task endpoints. UpdateDate and TakenBy are nullable, so a task
 * may have no update date or no taker.
 */
using System;
namespace PelriRia.Rest.Internal.Products.Models
{
    public class ProductTaskOutput
    {
        public int TaskId { get; set; }

        public string Type { get; set; }

        public string State { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime? UpdateDate { get; set; }

        public int ProductId { get; set; }

        public int? TakenBy { get; set; }

        public string Comment { get; set; }
    }
}
