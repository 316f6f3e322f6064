/*
 * Registration-tracking data passed to SetAccountRegisterTrackingAsync: source and campaign
 * labels, an optional product id, UTM parameters, and support, device type and OS strings. It has
 * the same fields as AccountRegisterTrackingModel except for ApplicationId and ApplicationName.
 */
namespace PelriRia.Rest.Internal.Accounts.Models.v1
{
    public class AccountRegisterTrackingInputModel
    {
        public string Source { get; set; }
        public string RegisterSource { get; set; }
        public string DataCaptureCampaign { get; set; }
        public int? ProductId { get; set; }
        public string RegisterPageType { get; set; }

        public string UtmSource { get; set; }
        public string UtmMedium { get; set; }
        public string UtmCampaign { get; set; }
        public string UtmContent { get; set; }
        public string UtmTerm { get; set; }
        public string Support { get; set; }
        public string DeviceType { get; set; }
        public string Os { get; set; }
    }
}
