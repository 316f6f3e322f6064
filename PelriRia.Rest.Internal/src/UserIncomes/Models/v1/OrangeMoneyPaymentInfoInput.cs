/*
 * Body that OrangeMoneyAsync serializes and PUTs to a seller's orange-money endpoint.
 */
namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class OrangeMoneyPaymentInfoInput
    {
        public string PhoneNumber { get; set; }

        public decimal? VatRate { get; set; }
    }
}
