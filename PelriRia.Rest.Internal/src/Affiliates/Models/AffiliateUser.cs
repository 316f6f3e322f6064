/*
 * Shapes returned by the affiliate-user lookups. AffiliateUserOutput wraps one page from the
 * skip/take query with a Count beside the Users, and each user lists its parameters as id, name
 * and value entries.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Affiliates.Models
{
    public class AffiliateUser
    {
        public int Id { get; set; }
        public int AccountId { get; set; }
        public string AffiliateUserId { get; set; }
        public IEnumerable<AffiliateUserParam> Parameters { get; set; }
    }

    public class AffiliateUserOutput
    {
        public int Count { get; set; }
        public IEnumerable<AffiliateUser> Users { get; set; }
    }

    public class AffiliateUserParam
    {
        public int Id { get; set; }
        public string Value { get; set; }
        public string Name { get; set; }
    }
}
