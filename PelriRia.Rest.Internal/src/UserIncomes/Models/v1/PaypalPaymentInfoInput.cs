namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    /// <summary>
    /// Entity of the input payload for adding paypal payment info
    /// </summary>
    public class PaypalPaymentInfoInput
    {
        /// <summary>
        /// Request body for the seller's paypal route; VatRate may be left null.
        /// </summary>
        public string Email { get; set; }

        public decimal? VatRate { get; set; }
    }
}
