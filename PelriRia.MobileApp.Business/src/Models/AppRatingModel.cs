/*
 * Plain per-account data with an unsigned action counter, first and last action dates, a
 * do-not-ask flag and two ask dates; it has no logic.
 */
using System;

namespace PelriRia.MobileApp.Business.Models
{
    public class AppRatingModel
    {
        public int AccountId { get; set; }

        public uint ActionDoneNumber { get; set; }

        public DateTime FirstActionDoneDate { get; set; }
        public DateTime LastActionDoneDate { get; set; }

        public bool ShouldNotAskAgain { get; set; }

        public DateTime ShouldAskLaterAgainDate { get; set; }
        public DateTime ShouldNeverAskAgainDate { get; set; }
    }
}
