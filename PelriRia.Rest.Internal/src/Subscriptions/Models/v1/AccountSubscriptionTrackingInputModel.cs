namespace PelriRia.Rest.Internal.Subscriptions.Models.v1
{
    /// <summary>
    /// Attribution of a subscription sent by the client.
    /// </summary>
    public class AccountSubscriptionTrackingInputModel
    {
        public string Source { get; set; }
        public int? ProductId { get; set; }
        public string Support { get; set; }
        public string DeviceType { get; set; }
        public string Os { get; set; }
    }
}
