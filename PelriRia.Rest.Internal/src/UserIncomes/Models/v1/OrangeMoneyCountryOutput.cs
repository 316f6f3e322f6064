/*
 * Pairs a country code with a flag telling whether it is available.
 */
namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class OrangeMoneyCountryOutput
    {
        public string CountryCode { get; set; }

        public bool Available { get; set; }
    }
}
