namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// A Google Play purchase sent to the service; no field is set here.
    /// </summary>
    public class GooglePlayPurchaseInputModel
    {
    }
}
