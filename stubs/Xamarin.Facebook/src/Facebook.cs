// Stand-in for Xamarin.Facebook (the Facebook Android SDK binding): the SDK start, callback managers, callbacks and tokens.
using Android.Content;
using Android.Runtime;

namespace Xamarin.Facebook
{
    public static class FacebookSdk
    {
        /// <summary>Nothing to start: the phone's Facebook account is LoginManager.DeviceAccessToken.</summary>
        public static void SdkInitialize(Context applicationContext)
        {
        }
    }

    /// <summary>Takes the activity results of the Facebook screens; the login stand-in answers its callback directly.</summary>
    public interface ICallbackManager : IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create() => new CallbackManager();

        sealed class CallbackManager : Java.Lang.Object, ICallbackManager
        {
            public bool OnActivityResult(int requestCode, int resultCode, Intent data) => false;
        }
    }

    public interface IFacebookCallback : IJavaObject
    {
        void OnCancel();

        void OnError(FacebookException error);

        void OnSuccess(Java.Lang.Object result);
    }

    public class FacebookException : Java.Lang.Throwable
    {
        public FacebookException(string message) : base(message) { }
    }

    public class AccessToken : Java.Lang.Object
    {
        public AccessToken(string token) { Token = token; }

        public string Token { get; }
    }
}
