/*
 * Describes one sold order line to record as a user sale: seller, order, line, product, brand and
 * support ids, with optional service and distributor ids. It also carries seller and buyer
 * countries, the order date, and the price with its tax rate and currency.
 */
using System;

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserSaleInput
    {
        public int SellerId { get; set; }

        public int OrderId { get; set; }

        public int OrderLineId { get; set; }

        public int Quantity { get; set; }

        public int ProductId { get; set; }

        public int BrandId { get; set; }

        public int SupportId { get; set; }

        public int? ServiceId { get; set; }

        public int Access { get; set; }

        public bool IsSellerProfessional { get; set; }

        public string SellerCountryIsoCode { get; set; }

        public string BuyerCountryIsoCode { get; set; }

        public DateTime OrderDate { get; set; }

        public decimal OriginalPrice { get; set; }

        public string OriginalCurrency { get; set; }

        public decimal OriginalPriceInOriginalCurrency { get; set; }

        public int? DistributorId { get; set; }

        public decimal OriginalPriceTaxRate { get; set; }

        public string ProductEan13 { get; set; }
    }
}
