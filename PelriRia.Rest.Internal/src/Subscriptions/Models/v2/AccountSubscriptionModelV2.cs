namespace PelriRia.Rest.Internal.Subscriptions.Models.v2
{
    /// <summary>
    /// A subscription of an account; no field is read here.
    /// </summary>
    public class AccountSubscriptionModelV2
    {
    }
}
