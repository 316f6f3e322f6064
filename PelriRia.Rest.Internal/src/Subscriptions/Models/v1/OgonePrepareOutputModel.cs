namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// Prepared card payment order; no field is read here.
    /// </summary>
    public class OgonePrepareOutputModel
    {
    }
}
