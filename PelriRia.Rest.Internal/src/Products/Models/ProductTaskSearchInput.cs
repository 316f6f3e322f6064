/*
 * Criteria posted as the body of a task search. Each id and the flag are nullable, so any filter
 * can be left unset.
 */
using System;
namespace PelriRia.Rest.Internal.Products.Models
{
    public class ProductTaskSearchInput
    {
        public string Type { get; set; }

        public string State { get; set; }

        public int? AccountId { get; set; }

        public bool? AffectedTask { get; set; }

        public int? ProductId { get; set; }

        public int? ProductOwnerId { get; set; }

        public int? ProductCountryId { get; set; }
    }
}
