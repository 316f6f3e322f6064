using System;

namespace PelriRia.MobileApp.Business.Helpers
{
    public static class HotspotDetectionHelper
    {
        /// <summary>
        /// The service answers JSON. A Wi-Fi hotspot that has not let the device through yet answers
        /// every request with its own HTML login page instead, so an HTML page means a hotspot.
        /// </summary>
        public static bool IsHotspotPageContent(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
                return false;

            return content.IndexOf("<html", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
