/*
 * Groups sales by product: the sale lines, product id, creation and optional disable dates, number
 * of sales and quantity, and totals of raw commission and platform fee in Currency.
 */
using System;
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserSaleProductItemOutput
    {
        public IEnumerable<UserSaleItemOutput> UserSales { get; set; }

        public int ProductId { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime? DisabledDate { get; set; }

        public int NbSales { get; set; }

        public int Quantity { get; set; }

        public decimal TotalRawUserCommission { get; set; }

        public decimal TotalPlatformFee { get; set; }

        public string Currency { get; set; }
    }
}
