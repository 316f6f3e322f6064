/*
 * Declares the v2 account-subscription contract implemented by AccountSubscriptionsRequest. It
 * covers paged and per-account listing, lookup by id, expiration dates, summaries, and the
 * reactivate, unsubscribe and update-groups actions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;
using PelriRia.Rest.Internal.Subscriptions.Models.v2;

namespace PelriRia.Rest.Internal.Subscriptions
{
    internal interface IAccountSubscriptionsRequest : IPelriRiaRequest
    {
        Task ReactivateAsync(int id);
        /// <summary>
        /// The defaults 0 and 50 are repeated here; a call made through the interface takes these
        /// values, not the class's, because C# picks optional argument defaults from the static
        /// type.
        /// </summary>
        Task<IEnumerable<AccountSubscriptionModelV2>> GetAccountSubscriptionsAsync(int skip = 0, int take = 50);
        Task<AccountSubscriptionModelV2> GetAccountSubscriptionByIdAsync(int id);
        Task<IEnumerable<AccountSubscriptionModelV2>> GetCurrentAccountSubscriptionsAsync();
        Task<IEnumerable<AccountSubscriptionModelV2>> GetAccountSubscriptionsByAccountIdAsync(int id);
        Task<DateTime?> GetCurrentAccountSubscriptionExpirationDateAsync();
        Task<DateTime?> GetCurrentAccountSubscriptionExpirationDateByAccountIdAsync(int id);
        Task Unsubscribe(int id, bool force = false, string origin = null);
        Task UpdateGroups(int id);
        Task<AccountSubscriptionSummaryModel> GetCurrentAccountSubscriptionSummaryAsync();
        Task<AccountSubscriptionSummaryModel> GetCurrentAccountSubscriptionSummaryByAccountIdAsync(int id);
    }
}
