/*
 * Daily record for one integer item holding four integer counters: FacebookShare, FacebookLike,
 * FacebookClick and Tweet.
 */
using System;
namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class SocialStatModel
    {
        public int ItemId { get; set; }
        public int FacebookShare { get; set; }
        public int FacebookLike { get; set; }
        public int FacebookClick { get; set; }
        public int Tweet { get; set; }
        public DateTime Day { get; set; }
    }
}
