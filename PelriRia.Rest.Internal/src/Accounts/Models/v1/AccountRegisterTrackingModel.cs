/*
 * Registration-tracking data returned by GetAccountRegisterTrackingModelById. It holds every field
 * of the input model plus ApplicationId and ApplicationName. ProductId is nullable, while
 * ApplicationId is a plain int that defaults to 0.
 */
using System;

namespace PelriRia.Rest.Internal.Accounts.Models.v1
{
    public class AccountRegisterTrackingModel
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
        public int ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public string Support { get; set; }
        public string DeviceType { get; set; }
        public string Os { get; set; }
    }
}
