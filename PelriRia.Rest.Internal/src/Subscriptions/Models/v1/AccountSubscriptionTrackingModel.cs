namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// A tracking entry of an account subscription as the service returns it; no field is read here.
    /// </summary>
    public class AccountSubscriptionTrackingModel
    {
    }
}
