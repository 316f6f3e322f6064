namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// Input of a card payment preparation; no field is set here.
    /// </summary>
    public class OgonePrepareInputModel
    {
    }
}
