/*
 * Declares the asynchronous user-sales contract, extending IPelriRiaRequest: recording a sale,
 * date-range listings overall or by seller or product, a seller summary, commission lookups, and
 * cancelling or restoring a sale by order line id.
 */
namespace PelriRia.Rest.Internal.UserIncomes
{
    using System;
    using System.Threading.Tasks;
    using PelriRia.Rest;
    using PelriRia.Rest.Internal.UserIncomes.Models.v1;

    public interface IUserSalesRequest : IPelriRiaRequest
    {
        Task PutAsync(UserSaleInput input);

        /// <summary>
        /// When a caller omits them, each date-range listing gets skip 0 and take 50; the summary
        /// query below takes no paging arguments.
        /// </summary>
        Task<UserSaleOutput> GetUserSalesByDateBetweenAsync(DateTime begin, DateTime end, int skip = 0, int take = 50);

        Task<UserSaleOutput> GetUserSalesBySellerAndDateBetweenAsync(int id, DateTime begin, DateTime end, int skip = 0, int take = 50);

        /// <summary>
        /// The sort argument chooses between ordering by publish date and by title.
        /// </summary>
        Task<UserSaleProductOutput> GetUserSaleProductsBySellerAndDateBetweenAsync(int id, UserSalesProductSort sort, DateTime begin, DateTime end, int skip = 0, int take = 50);

        Task<UserSaleOutput> GetUserSalesByProductAndDateBetweenAsync(int id, DateTime begin, DateTime end, int skip = 0, int take = 50);

        Task<UserSaleSummaryOutput> GetUserSaleSummaryBySellerAndDateBetweenAsync(int id, DateTime begin, DateTime end);

        Task<DateTime?> GetNextPaymentDateBySellerAsync(int id);

        Task<decimal> GetUserCommissionPercentAsync(int brandId, int sellerId);

        Task CancelByOrderLineIdAsync(int orderLineId);

        /// <summary>
        /// Counterpart of CancelByOrderLineIdAsync, keyed by the same order line id.
        /// </summary>
        Task UnCancelByOrderLineIdAsync(int orderLineId);

        Task<int> CountSalesByProductIdAsync(int productId);

        /// <summary>
        /// saleServiceId defaults to null, so callers may leave it out.
        /// </summary>
        Task<decimal> GetNetUserCommisionAsync(int brandId, int sellerId, decimal amount, int? saleServiceId =  null);
    }
}
