/*
 * Per-hour count record holding a typed identifier, a UTC day, an hour number and a long count.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class CountDayHourStat<T>
    {
        public T RessourceIdentifier { get; set; }

        public DateTime DayUtc { get; set; }

        public int Hour { get; set; }

        public long Count { get; set; }
    }
}
