namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// Result of a subscription order; no field is read here.
    /// </summary>
    public class ProcessSubscriptionModel
    {
    }
}
