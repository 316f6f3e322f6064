/*
 * Whether the account holds a subscription, as one flag.
 */
namespace PelriRia.Rest.MobileApp.Models
{
    public class SubscriptionStateModel
    {
        public bool IsSubscriber { get; set; }
    }
}
