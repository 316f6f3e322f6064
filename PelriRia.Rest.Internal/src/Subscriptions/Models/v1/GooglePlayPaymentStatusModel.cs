namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// Status of a Google Play purchase; no field is read here.
    /// </summary>
    public class GooglePlayPaymentStatusModel
    {
    }
}
