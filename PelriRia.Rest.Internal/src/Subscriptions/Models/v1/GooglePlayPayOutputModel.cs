namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// Result of paying with a Google Play purchase; no field is read here.
    /// </summary>
    public class GooglePlayPayOutputModel
    {
    }
}
