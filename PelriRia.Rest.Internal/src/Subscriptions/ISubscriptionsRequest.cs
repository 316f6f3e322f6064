/*
 * Declares subscription reads that return v2 models: the full list, one by name or id, and a
 * sequence for names that start with a given string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v2;

namespace PelriRia.Rest.Internal.Subscriptions
{
	public interface ISubscriptionsRequest : IPelriRiaRequest
	{
		Task<IEnumerable<SubscriptionModelV2>> GetSubscriptionsAsync();
	    Task<SubscriptionModelV2> GetSubscriptionByNameAsync(string name);
		Task<SubscriptionModelV2> GetSubscriptionByIdAsync(int id);
		/// <summary>
		/// Returns a sequence, since a prefix can match several subscriptions.
		/// </summary>
		Task<IEnumerable<SubscriptionModelV2>> GetSubscriptionByNameStartWithAsync(string name);
	}
}
