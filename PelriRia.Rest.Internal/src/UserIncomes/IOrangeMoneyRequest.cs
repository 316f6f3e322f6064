/*
 * Declares the asynchronous Orange Money contract, extending IPelriRiaRequest: unpaid payments
 * from a start date, total and month balances, paying a batch of transactions, and per-country
 * availability.
 */
namespace PelriRia.Rest.Internal.UserIncomes
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading.Tasks;
    using PelriRia.Rest.Internal.UserIncomes.Models.v1;

    public interface IOrangeMoneyRequest : IPelriRiaRequest
    {
        /// <summary>
        /// beginDate is required, while endDate is nullable and may be passed as null.
        /// </summary>
        Task<IEnumerable<OrangeMoneyPaymentOutput>> GetUnpaidPayments(DateTime beginDate, DateTime? endDate);

        Task<decimal> GetTotalBalance();

        Task<decimal> GetMonthBalance();

        Task PayTransaction(IEnumerable<OrangeMoneyTransactionInput> payments);

        Task<IEnumerable<OrangeMoneyCountryOutput>> GetCountries();

        Task<bool> IsAvailable(string countryCode);

        /// <summary>
        /// IsAvailable checks one country code, while this method takes the whole collection of
        /// codes in a single call.
        /// </summary>
        Task SetAvailables(IEnumerable<string> availableCountriesCodes);
    }
}
