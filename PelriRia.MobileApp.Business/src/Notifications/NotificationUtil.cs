/*
 * Reads a notification's type from its data dictionary. A missing key gives
 * NotificationType.Empty; otherwise the value is parsed as a case-sensitive enum name.
 */
using System.Collections.Generic;

namespace PelriRia.MobileApp.Business.Notifications
{
    public static class NotificationUtil
    {

        public static NotificationType GetNotificationType(this Dictionary<string, string> notifData)
        {
            if (!notifData.ContainsKey(NotificationConstants.NotificationTypeDataName))
                return NotificationType.Empty;

            // A value that names no member throws instead of returning Empty.
            return notifData[NotificationConstants.NotificationTypeDataName].ParseEnum<NotificationType>();
        }

        static T ParseEnum<T>(this string enumStr)
        {
            return (T)System.Enum.Parse(typeof(T), enumStr);
        }
    }
}
