/*
 * Declares two discount checks that return bool: whether a code is valid for a subscription id,
 * and whether an id is paid by a partner.
 */
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.Subscriptions
{
	public interface IDiscountsRequest : IPelriRiaRequest
	{
		Task<bool> IsCodeValidAsync( string code, int subscriptionId );
		Task<bool> IsPayedByPartnerAsync(int id);
	}
}
