/*
 * Plain record pairing a string item id and URL with five integer visit counters.
 */
namespace PelriRia.Rest.Internal.Analytics.Models
{
    public class TraficMetric
    {
        public string ItemId { get; set; }

        public string Url { get; set; }

        public int OrganicVisits { get; set; }

        public int CPCVisits { get; set; }

        public int Visits { get; set; }

        public int ReferralVisits { get; set; }

        public int SocialVisits { get; set; }
    }
}
