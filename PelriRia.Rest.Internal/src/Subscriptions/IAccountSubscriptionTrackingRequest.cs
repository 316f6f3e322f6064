/*
 * Declares the tracking operations for account subscriptions, implemented by
 * AccountSubscriptionTrackingRequest: fetching the latest, all or one tracking record, and posting
 * a new record for a subscription id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
    internal interface IAccountSubscriptionTrackingRequest : IPelriRiaRequest
    {
        Task<AccountSubscriptionTrackingModel> GetLastByAccountSubscriptionIdAsync(int id);
        Task<IEnumerable<AccountSubscriptionTrackingModel>> GetByAccountSubscriptionIdAsync(int id);
        Task<AccountSubscriptionTrackingModel> GetByIdAsync(int id);
        Task PostAsync(int id, AccountSubscriptionTrackingInputModel input);
    }
}
