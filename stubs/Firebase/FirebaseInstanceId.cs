// Stand-in for Firebase.Iid.FirebaseInstanceId: the device's push token.
using Android.App;
using Android.Gms.Tasks;
using Android.Provider;
using Android.Runtime;

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>Completes with this device's token, made from its Android id.</summary>
        public Task GetInstanceId()
        {
            var androidId = Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
            // The task here is already finished and never fails, while Firebase fetches the token
            // from its servers.
            return new Task(new InstanceIdResult("fcm-" + androidId));
        }

        sealed class InstanceIdResult : Java.Lang.Object, IInstanceIdResult
        {
            public InstanceIdResult(string token)
            {
                Token = token;
            }

            public string Token { get; }
        }
    }

    public interface IInstanceIdResult : IJavaObject
    {
        string Token { get; }
    }
}
