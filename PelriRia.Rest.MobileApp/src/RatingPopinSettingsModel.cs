/*
 * Holds the rating popup settings read by GetRatingPopinSettings: an enable switch, action counts,
 * waiting intervals and a never-show-again date.
 */
using System;

namespace PelriRia.Rest.MobileApp.Models
{
    public class RatingPopinSettingsModel
    {
        public bool Enable { get; set; }

        public int MinNumberAction { get; set; }

        public int LaterNumberAction { get; set; }

        public TimeSpan MinTimeBetweenShow { get; set; }

        public TimeSpan TimeLater { get; set; }

        public DateTime NeverShowAgain { get; set; }
    }
}
