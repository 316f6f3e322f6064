/*
 * One recorded sale line as read back, linked to the user payment that includes it. It carries the
 * product price and tax rate, the price in euro and the conversion rate, the user's commission
 * percent and raw commission, and the platform fee. It also has cancel state and date, plus the
 * same seller, buyer and product fields as UserSaleInput.
 */
using System;

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserSaleItemOutput
    {
        public int Id { get; set; }

        public int UserPaymentId { get; set; }

        public int SellerId { get; set; }

        public int OrderId { get; set; }

        public int OrderLineId { get; set; }

        public int Quantity { get; set; }

        public decimal ProductPrice { get; set; }

        public decimal ProductTaxRate { get; set; }

        public string ProductEan13 { get; set; }

        public decimal ProductPriceInEuro { get; set; }

        public decimal CurrencyConversionRate { get; set; }

        public decimal UserCommissionPercent { get; set; }

        public decimal TotalRawUserCommission { get; set; }

        public decimal PlatformFee { get; set; }

        public bool IsCanceled { get; set; }

        public bool DistributorSale { get; set; }

        public int ProductId { get; set; }

        public DateTime SaleDate { get; set; }

        public DateTime? CancelDate { get; set; }

        public int BrandId { get; set; }

        public int SupportId { get; set; }

        public int? ServiceId { get; set; }

        public int Access { get; set; }

        public string Currency { get; set; }

        public bool IsSellerProfessional { get; set; }

        public string SellerCountryIsoCode { get; set; }

        public string BuyerCountryIsoCode { get; set; }
    }
}
