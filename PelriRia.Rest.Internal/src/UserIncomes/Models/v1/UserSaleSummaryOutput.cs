/*
 * Per-seller totals in one currency: raw commission and platform fee for sales and for canceled
 * sales, and counts of both, held as long.
 */
namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserSaleSummaryOutput
    {
        public int SellerId { get; set; }

        public string Currency { get; set; }

        public decimal TotalRawUserCommission { get; set; }

        public decimal TotalPlatformFee { get; set; }

        public decimal TotalRawCanceledUserCommission { get; set; }

        public decimal TotalCanceledPlatformFee { get; set; }

        public long NbSales { get; set; }

        public long NbCanceledSales { get; set; }
    }
}
