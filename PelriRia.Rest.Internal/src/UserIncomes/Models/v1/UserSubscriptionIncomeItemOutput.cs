/*
 * One subscription income entry for a seller and product: a Type string, the amount, an optional
 * percent, an optional user payment id and a creation date.
 */
using System;

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserSubscriptionIncomeItemOutput
    {
        public string Type { get; set; }

        public int Id { get; set; }

        public decimal Amount { get; set; }

        public int SellerId { get; set; }

        public decimal? Percent { get; set; }

        public int ProductId { get; set; }

        public int? UserPaymentId { get; set; }

        public System.DateTime CreationDate { get; set; }
    }
}
