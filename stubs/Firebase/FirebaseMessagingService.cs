// Stand-in for Firebase.Messaging.FirebaseMessagingService: the app's receiver of push messages.
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Messaging
{
    /// <summary>
    /// The device delivers a push message by calling OnMessageReceived of the app's subclass with a
    /// RemoteMessage it makes.
    /// </summary>
    public abstract class FirebaseMessagingService : Service
    {
        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public override IBinder OnBind(Intent intent) => null;
    }
}
