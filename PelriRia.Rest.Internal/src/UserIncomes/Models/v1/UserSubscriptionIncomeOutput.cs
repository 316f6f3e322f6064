/*
 * A page of subscription income entries with a Count, a TotalAmount and an optional TotalPercent.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserSubscriptionIncomeOutput
    {
        public int Count { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal? TotalPercent { get; set; }

        public IEnumerable<UserSubscriptionIncomeItemOutput> UserSubscriptionIncomes { get; set; }
    }
}
