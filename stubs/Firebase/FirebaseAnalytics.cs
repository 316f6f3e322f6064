// Stand-in for Firebase.Analytics.FirebaseAnalytics: events are accepted and go nowhere.
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        public void SetUserId(string id)
        {
        }

        public void LogEvent(string name, Bundle parameters)
        {
        }
    }
}
