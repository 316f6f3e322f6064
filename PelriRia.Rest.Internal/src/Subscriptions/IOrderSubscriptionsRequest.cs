/*
 * Declares subscription ordering: one call orders by subscription id and code, with trackingOrigin
 * defaulting to null and countryCode to "FR", and one reads an order back by order id.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Subscriptions.Models.v1;

namespace PelriRia.Rest.Internal.Subscriptions
{
	public interface IOrderSubscriptionsRequest : IPelriRiaRequest
	{
		Task<ProcessSubscriptionModel> OrderSubscriptionAsync( int subscriptionId, string code, string trackingOrigin = null, string countryCode = "FR");
		Task<OrderSubscriptionModel> OrderSubscriptionByOrderIdAsync( int orderId );
	}
}
