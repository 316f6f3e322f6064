namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// A subscription order; no field is read here.
    /// </summary>
    public class OrderSubscriptionModel
    {
    }
}
