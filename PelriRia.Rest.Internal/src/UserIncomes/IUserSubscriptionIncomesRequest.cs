/*
 * Declares asynchronous operations to generate revenue-sharing income for a year and month and to
 * list a seller's subscription incomes between two dates.
 */
namespace PelriRia.Rest.Internal.UserIncomes
{
    using System;
    using System.Threading.Tasks;
    using PelriRia.Rest.Internal.UserIncomes.Models.v1;

    public interface IUserSubscriptionIncomesRequest : IPelriRiaRequest
    {
        Task GenerateRevenueSharingIncomeAsync(int year, int month);

        Task<UserSubscriptionIncomeOutput> GetIncomesBySellerAndDateBetweenAsync(int id, DateTime begin, DateTime end, int skip = 0, int take = 50);
    }
}
