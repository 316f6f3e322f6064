/*
 * Affiliate as returned by the affiliate queries, with group ids and a list of specificities. Both
 * Type fields are strings here, while AffiliateInput sends them as integers.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Affiliates.Models
{
    public class AffiliateSpecificity
    {
        public string Value { get; set; }
        public string Type { get; set; }
    }


    public class Affiliate
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public int AccountId { get; set; }
        public IEnumerable<int> Groups { get; set; }
        public IEnumerable<AffiliateSpecificity> Specificities { get; set; }
    }
}
