/*
 * A page of user payments with a Count; UserPayments is declared nullable.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserPaymentOutput
    {
        public int Count { get; set; }

        public IEnumerable<UserPaymentItemOutput>? UserPayments { get; set; }
    }
}
