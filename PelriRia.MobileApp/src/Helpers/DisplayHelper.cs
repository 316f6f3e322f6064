/*
 * Builds French-language "last read" and "added on" labels for display and holds shared padding
 * sizes.
 */
using System;

namespace PelriRia.MobileApp.Helpers
{
    public class DisplayHelper
    {
        public const float DefaultPaddingSize = 16;
        public const float DoublePaddingSize = DefaultPaddingSize * 2;

        /// <summary>
        /// The plural "s" is chosen from the unrounded value, so 1.9 hours shows "1 heure" and 2.1
        /// hours shows "2 heures".
        /// </summary>
        static string GetSuffix(double count)
            => count >= 2 ? "s" : "";

        public static string GetLastSeenLabel(DateTime now, DateTime lastseen)
        {
            // DateTime.MinValue marks "never read", which gives an empty label.
            if (lastseen == DateTime.MinValue) return String.Empty;
            TimeSpan ts = now - lastseen;

            string le;

            // The first unit whose whole count is at least one is used; for example, 25 hours is
            // past one day and gives "lu il y a 1 jour".
            if (ts.TotalHours < 1)
                le = $"{((int)ts.TotalMinutes).ToString()} minute{GetSuffix(ts.TotalMinutes)}";
            else if (ts.TotalDays < 1)
                le = $"{((int)ts.TotalHours).ToString()} heure{GetSuffix(ts.TotalHours)}";
            else
                le = $"{((int)ts.TotalDays).ToString()} jour{GetSuffix(ts.TotalDays)}";

            return $"lu il y a {le}";
        }

        public static string GetAddedLabel(DateTime date)
        {
            return string.Format("ajouté le " + date.ToString("dd MMMMM yyyy"));
        }
    }
}
