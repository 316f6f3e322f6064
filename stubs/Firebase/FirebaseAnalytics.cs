// Stand-in for Firebase.Analytics.FirebaseAnalytics: logged events are kept in memory for the device to print.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        public static List<KeyValuePair<string, Bundle>> Events { get; } = new List<KeyValuePair<string, Bundle>>();

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        /// <summary>
        /// The id is ignored here, while Firebase attaches it to the events logged afterwards.
        /// </summary>
        public void SetUserId(string id)
        {
        }

        public void LogEvent(string name, Bundle parameters)
        {
            lock (Events)
                Events.Add(new KeyValuePair<string, Bundle>(name, parameters));
        }
    }
}
