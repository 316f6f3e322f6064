namespace PelriRia.Rest.Internal.Subscriptions.Models.v2
{
    /// <summary>
    /// Summary of an account's current subscription; no field is read here.
    /// </summary>
    public class AccountSubscriptionSummaryModel
    {
    }
}
