/*
 * SQLite.Net row of rating-popin settings mirroring RatingPopinSettingsModel; the two durations
 * are stored as TimeSpan, and the auto-incremented Id is not carried into the model by
 * AppRatingSettingConverter.
 */
using System;
using SQLite.Net.Attributes;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class RatingPopinSettingsEntity
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        public bool Enable { get; set; }
        public int LaterNumberAction { get; set; }
        public int MinNumberAction { get; set; }
        public TimeSpan MinTimeBetweenShow { get; set; }
        public DateTime NeverShowAgain { get; set; }
        public TimeSpan TimeLater { get; set; }
    }
}
