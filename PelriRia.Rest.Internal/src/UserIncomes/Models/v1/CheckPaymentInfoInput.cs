/*
 * Body that CheckAsync serializes and PUTs to a seller's check endpoint.
 */
namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class CheckPaymentInfoInput
    {
        public decimal? VatRate { get; set; }
    }
}
