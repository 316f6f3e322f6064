/*
 * Request body for UpsertAffiliatesAsync. Id is nullable so it can be left out, and the Type
 * values are integers here, while the Affiliate read back carries them as strings.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Affiliates.Models
{

    public class AffiliateSpecificityInput
    {
        public string Value { get; set; }
        public int Type { get; set; }
    }

    public class AffiliateInput
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public int AccountId { get; set; }
        public int Type { get; set; }
        public IEnumerable<int> Groups { get; set; }
        public IEnumerable<AffiliateSpecificityInput> Specificities { get; set; }

    }
}
