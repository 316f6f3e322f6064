namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// Rental price of one product; no field is read here.
    /// </summary>
    public class RentalPriceModel
    {
    }
}
