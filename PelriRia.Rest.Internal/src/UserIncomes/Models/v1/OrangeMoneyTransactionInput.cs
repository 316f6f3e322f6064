/*
 * Input carrying an amount together with a PaymentId.
 */
namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class OrangeMoneyTransactionInput
    {
        public decimal Amount { get; set; }
        public int PaymentId { get; set; }
    }
}
