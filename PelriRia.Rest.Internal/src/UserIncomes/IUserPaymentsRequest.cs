/*
 * Declares asynchronous operations, extending IPelriRiaRequest, that generate user payments from
 * sales or subscription incomes for a month or a semester, credit payments, and read payments by
 * id or by user and group name.
 */
namespace PelriRia.Rest.Internal.UserIncomes
{
    using System.Threading.Tasks;
    using PelriRia.Rest.Internal.UserIncomes.Models.v1;

    public interface IUserPaymentsRequest : IPelriRiaRequest
    {
        Task<UserPaymentItemOutput> GetPaymentAsync(int id);

        Task GenerateUserSalePaymentsAsync(int year, int month);

        Task GenerateUserSalePaymentsForSemesterAsync(int year, Semester semester);

        Task GenerateUserSubscriptionIncomePaymentsAsync(int year, int month);

        Task GenerateUserSubscriptionIncomePaymentsForSemesterAsync(int year, Semester semester);

        Task CreditAsync();

        Task<UserPaymentItemOutput> GetLastPaymentForUserAndGroupNameAsync(int id, string groupName);

        /// <summary>
        /// Unlike the other reads, this one takes skip and take, and gives them no defaults.
        /// </summary>
        Task<UserPaymentOutput> GetPaymentsForUserAndGroupNameAsync(int id, string groupName, int skip, int take);
    }
}
