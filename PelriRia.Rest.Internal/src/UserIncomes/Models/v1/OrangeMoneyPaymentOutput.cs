/*
 * Carries one payment record: its Id, the account's id and name, the Msisdn and the amount.
 */
namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class OrangeMoneyPaymentOutput
    {
        public int Id { get; set; }
        public int AccountId { get; set; }
        public string AccountName { get; set; }
        public string Msisdn { get; set; }
        public decimal Amount { get; set; }
    }
}
