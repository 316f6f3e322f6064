/*
 * The JSON body NotificationReportService posts for each received, tapped or dismissed
 * notification.
 */
using System;

namespace PelriRia.MobileApp.Business.Notifications
{
    public class NotificationReportModel 
    {
        public string Platform { get; set; }

        public string NotificationId { get; set; }
        public string UserId { get; set; }

        public DateTime DateReported { get; set; }
    }
}
