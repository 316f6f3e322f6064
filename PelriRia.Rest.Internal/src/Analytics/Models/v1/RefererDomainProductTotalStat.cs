/*
 * Integer-keyed total count tagged with a domain string.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class RefererDomainProductTotalStat : CountTotalStat<int>
    {
        public string Domain { get; set; }
    }
}
