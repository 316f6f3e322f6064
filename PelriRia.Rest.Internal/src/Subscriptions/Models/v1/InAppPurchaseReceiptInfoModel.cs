namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// What the service reads from a store receipt; no field is read here.
    /// </summary>
    public class InAppPurchaseReceiptInfoModel
    {
    }
}
