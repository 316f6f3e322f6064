/*
 * Declares asynchronous operations, extending IPelriRiaRequest, that set an account's payment
 * method, one call per kind with a kind-specific input model, plus a read by user id.
 */
namespace PelriRia.Rest.Internal.UserIncomes
{
    using System.Threading.Tasks;
    using PelriRia.Rest.Internal.UserIncomes.Models.v1;

    public interface IPaymentInfosRequest : IPelriRiaRequest
    {
        Task PaypalAsync(int accountId, PaypalPaymentInfoInput paymentInfo);

        Task RIBAsync(int accountId, RibPaymentInfoInput paymentInfo);

        Task CheckAsync(int accountId, CheckPaymentInfoInput paymentInfo);

        /// <summary>
        /// This is the only setter that takes no input model, just the account id.
        /// </summary>
        Task UnmanagedAsync(int accountId);

        Task OrangeMoneyAsync(int accountId, OrangeMoneyPaymentInfoInput paymentInfo);

        Task<UserPaymentInfoOutput> GetByUserIdAsync(int id);
    }
}
