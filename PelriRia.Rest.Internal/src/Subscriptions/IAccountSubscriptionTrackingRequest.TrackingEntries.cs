/*
 * Declares tracking entries for an account subscription: read the latest entry or all entries for
 * a subscription id, read one entry by id, and post an input model with an id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
    public interface IAccountSubscriptionTrackingRequest : IPelriRiaRequest
    {
        Task<AccountSubscriptionTrackingModel> GetLastByAccountSubscriptionIdAsync(int id);
        Task<IEnumerable<AccountSubscriptionTrackingModel>> GetByAccountSubscriptionIdAsync(int id);
        /// <summary>
        /// Unlike the ByAccountSubscriptionId reads above, this id names a single tracking entry.
        /// </summary>
        Task<AccountSubscriptionTrackingModel> GetByIdAsync(int id);
        Task PostAsync(int id, AccountSubscriptionTrackingInputModel input);
    }
}
