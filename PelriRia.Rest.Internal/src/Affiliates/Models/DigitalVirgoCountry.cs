/*
 * Result of the country-by-service lookup, tying a service id to a country's ISO codes and
 * prefixes, plus string settings and a SmartBilling flag. The prefixes are strings, so leading
 * zeros are kept.
 */
namespace PelriRia.Rest.Internal.Affiliates.Models
{
    public class DigitalVirgoCountry
    {
        public int ServiceId { get; set; }
        public int CountryId { get; set; }
        public string CountryCodeIso2 { get; set; }

        public string CountryCodeIso3 { get; set; }

        public string CountryPhonePrefix { get; set; }
        public string TrunkPrefix { get; set; }
        public string ApiSenditoUrl { get; set; }
        public string ApiUnsubscribe { get; set; }
        public string SmsWelcome { get; set; }
        public string DiscountCode { get; set; }
        public string Periodicity { get; set; }
        public bool SmartBilling { get; set; }
    }
}
