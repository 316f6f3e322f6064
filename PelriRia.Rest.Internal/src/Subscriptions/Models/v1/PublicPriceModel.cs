namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// Public price of one product; no field is read here.
    /// </summary>
    public class PublicPriceModel
    {
    }
}
