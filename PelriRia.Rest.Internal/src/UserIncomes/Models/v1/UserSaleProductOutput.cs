/*
 * A page of per-product sale groups together with a Count.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserSaleProductOutput
    {
        public int Count { get; set; }

        public IEnumerable<UserSaleProductItemOutput> UserSaleProducts { get; set; }
    }
}
