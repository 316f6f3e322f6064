/*
 * Describes how a user is paid: the payment type, account, currency and VAT rate, plus details for
 * one method such as bank data, a PayPal address or an Orange Money number. The nullable
 * annotations mark which members may be null.
 */
#nullable enable

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserPaymentInfoOutput
    {
        public int Id { get; set; }

        public UserPaymentTypeOutput? PaymentType { get; set; }

        public int AccountId { get; set; }

        public string? Currency { get; set; }

        public decimal? VatRate { get; set; }

        public RibPaymentInfoOutput? Rib { get; set; }

        public string? PaypalEmail { get; set; }

        public string? OrangeMoneyPhoneNumber { get; set; }
    }
}
