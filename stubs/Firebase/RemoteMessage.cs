// Stand-in for Firebase.Messaging.RemoteMessage: a push message with its data and its notification part.
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        readonly Notification notification;

        /// <param name="title">With body, the notification part; both null for a data-only message.</param>
        public RemoteMessage(IDictionary<string, string> data, string title, string body)
        {
            Data = new Dictionary<string, string>(data ?? new Dictionary<string, string>());
            if (title != null || body != null)
                notification = new Notification(title, body);
        }

        public IDictionary<string, string> Data { get; }

        /// <summary>Null for a data-only message.</summary>
        public Notification GetNotification() => notification;

        public class Notification : Java.Lang.Object
        {
            internal Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }

            public string Title { get; }

            public string Body { get; }
        }
    }
}
