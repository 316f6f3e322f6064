/*
 * Abstract per-day record, keyed through DayStat, that adds search position, impression, click and
 * rate figures plus five integer visit counters.
 */
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public abstract class VisitDayStat<T> : DayStat<T>
    {
		public double AvgPos { get; set; }
		public int SeoImp { get; set; }
		public int SeoClicks { get; set; }
		public double SeoCTR { get; set; }
		public int CPCVisits { get; set; }
        public int OrganicVisits { get; set; }
        public int ReferralVisits { get; set; }
        public int SocialVisits { get; set; }
        public int Visits { get; set; }
    }
}
