/*
 * Reports a reading event posted by SendReadingStatsAsync: part range, count, seconds, event date,
 * tracking id, user and product, plus a nested one-value AccessTypeEnum.
 */
using System;

namespace PelriRia.Rest.MobileApp.Models
{
    public class ReadingStatsModel
    {
        public int FromPart { get; set; }

        public int ToPart { get; set; }

        public int Count { get; set; }

        public int Second { get; set; }

        public DateTime EventDate { get; set; }

        public Guid TrackingId { get; set; }

        public int UserId { get; set; }

        public int ProductId { get; set; }

        public enum AccessTypeEnum
        {
            Read
        }
    }
}
