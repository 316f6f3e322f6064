/*
 * Declares the two discount checks implemented by DiscountsRequest, each answering with a bool.
 */
using System.Threading.Tasks;

namespace PelriRia.Rest.Internal.Subscriptions
{
    public interface IDiscountsRequest : IPelriRiaRequest
    {
        Task<bool> IsCodeValidAsync(string code, int subscriptionId);
        Task<bool> IsPayedByPartnerAsync(int id);
    }
}
