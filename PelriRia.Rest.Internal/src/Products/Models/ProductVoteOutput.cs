/*
 * Vote details for one product under one vote definition, one item per returned entry.
 */
namespace PelriRia.Rest.Internal.Products.Models
{
    public class ProductVoteOutput
    {
        public int VoteDefinitionId { get; set; }

        public int ProductId { get; set; }

        public bool Eligibility { get; set; }

        public int VoteValue { get; set; }

        public string CampainLabel { get; set; }
    }
}
