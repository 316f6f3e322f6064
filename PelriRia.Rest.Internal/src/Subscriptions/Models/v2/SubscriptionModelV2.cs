namespace PelriRia.Rest.Internal.Subscriptions.Models.v2
{
    /// <summary>
    /// A subscription definition; no field is read here.
    /// </summary>
    public class SubscriptionModelV2
    {
    }
}
