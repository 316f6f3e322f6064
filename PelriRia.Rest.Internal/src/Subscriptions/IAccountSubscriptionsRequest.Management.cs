/*
 * Declares account subscription management by id (reactivate, unsubscribe, group update), paged
 * and per-account lists, and current-account reads of subscriptions, expiration date and summary,
 * the last two with by-account-id twins.
 */
using System;
using System.Collections.Generic;
using PelriRia.Rest.Internal.Subscriptions.Models.v2;
using Task = System.Threading.Tasks.Task;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
	public interface IAccountSubscriptionsRequest : IPelriRiaRequest
	{
		Task ReactivateAsync(int id);

		/// <summary>
		/// Unsubscribe(id) is the same call as Unsubscribe(id, false, null).
		/// </summary>
		Task Unsubscribe(int id, bool force = false, string origin = null);

		Task UpdateGroups( int id );

		/// <summary>
		/// With skip 100 and take 50 the call asks for the third page of fifty; the defaults ask
		/// for the first.
		/// </summary>
		Task<IEnumerable<AccountSubscriptionModelV2>> GetAccountSubscriptionsAsync( int skip = 0, int take = 50 );

		Task<AccountSubscriptionModelV2> GetAccountSubscriptionByIdAsync( int id );

		Task<IEnumerable<AccountSubscriptionModelV2>> GetCurrentAccountSubscriptionsAsync();

		Task<IEnumerable<AccountSubscriptionModelV2>> GetAccountSubscriptionsByAccountIdAsync( int id );

		Task<DateTime?> GetCurrentAccountSubscriptionExpirationDateAsync();

		Task<DateTime?> GetCurrentAccountSubscriptionExpirationDateByAccountIdAsync(int id);

		Task<AccountSubscriptionSummaryModel> GetCurrentAccountSubscriptionSummaryAsync();

		Task<AccountSubscriptionSummaryModel> GetCurrentAccountSubscriptionSummaryByAccountIdAsync( int id );
	}
}
