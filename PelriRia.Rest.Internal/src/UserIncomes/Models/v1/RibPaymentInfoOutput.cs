/*
 * Bank details for a RIB payment: bank code, counter code, account number and its key, bank name
 * and phone, and the IBAN and BIC.
 */
namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class RibPaymentInfoOutput
    {
        public int BankCode { get; set; }

        public int CounterCode { get; set; }

        public long AccountNumber { get; set; }

        public int BankAccountNumberKey { get; set; }

        public string BankName { get; set; }

        public string BankPhone { get; set; }

        public string IBAN { get; set; }

        public string BIC { get; set; }
    }
}
