/*
 * SQLite.Net row of app-rating counters and dates; AccountId is the primary key without
 * auto-increment, so each account has at most one row and the caller supplies the key.
 */
using System;
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class AppRatingEntity {
        [PrimaryKey]
        public int AccountId { get; set; }
        public uint ActionDoneNumber { get; set; }
        public DateTime FirstActionDoneDate { get; set;}
        public DateTime LastActionDoneDate { get; set; }
        public bool ShouldNotAskAgain { get; set; }
        public DateTime ShouldAskLaterAgainDate { get; set; }
        public DateTime ShouldNeverAskAgainDate { get; set; }
    }
}
