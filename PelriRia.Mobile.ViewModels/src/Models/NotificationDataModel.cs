/*
 * Holds a notification's key/value payload, starting as an empty dictionary.
 */
using System.Collections.Generic;

namespace PelriRia.Mobile.ViewModels.Models
{
    public class NotificationDataModel
    {
        public Dictionary<string, string> Data { get; set; }

        public NotificationDataModel()
        {
            Data = new Dictionary<string, string>();
        }
    }
}
