/*
 * Body that RIBAsync serializes and PUTs to a seller's rib endpoint, with bank codes, account
 * identifiers, an optional VAT rate and a currency.
 */
namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class RibPaymentInfoInput
    {
        public int BankCode { get; set; }

        public int CounterCode { get; set; }

        /// <summary>
        /// Held as long, so numbers above 2,147,483,647 still fit.
        /// </summary>
        public long AccountNumber { get; set; }

        public int BankAccountNumberKey { get; set; }

        public string BankName { get; set; }

        public string BankPhone { get; set; }

        public string IBAN { get; set; }

        public string BIC { get; set; }

        public decimal? VatRate { get; set; }

        public string Currency { get; set; }
    }
}
