namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// Result of paying with a store receipt; no field is read here.
    /// </summary>
    public class InAppPurchasePayModel
    {
    }
}
