/*
 * A page of sale lines together with a Count.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserSaleOutput
    {
        public int Count { get; set; }

        public IEnumerable<UserSaleItemOutput> UserSales { get; set; }
    }
}
