// Stand-in for Xamarin.Facebook.Login (the Facebook Android SDK binding): the login manager and its result.
using System.Collections.Generic;
using Android.App;
using Android.OS;

namespace Xamarin.Facebook.Login
{
    public class LoginManager : Java.Lang.Object
    {
        IFacebookCallback callback;

        public static LoginManager Instance { get; } = new LoginManager();

        /// <summary>
        /// The access token of the Facebook account signed in on this phone, given by the device;
        /// null when there is none, and the user then cancels the Facebook login.
        /// </summary>
        public static string DeviceAccessToken { get; set; }

        /// <summary>Given by the device: the next login ends in the error callback with this message.</summary>
        public static string NextLoginError { get; set; }

        /// <summary>The last registered callback gets the result, as the screen on top registers last.</summary>
        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            this.callback = callback;
        }

        /// <summary>No session is kept between logins, so there is nothing to drop.</summary>
        public void LogOut()
        {
        }

        /// <summary>
        /// The Facebook login screen answers after the calling screen's current work, on the UI
        /// thread: the error the device set for it, else success with the phone's token, or cancel when the
        /// phone has no Facebook account.
        /// </summary>
        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            var answer = callback;
            var token = DeviceAccessToken;
            var error = NextLoginError;
            NextLoginError = null;
            new Handler().Post(() =>
            {
                if (error != null)
                    answer?.OnError(new FacebookException(error));
                else if (string.IsNullOrEmpty(token))
                    answer?.OnCancel();
                else
                    answer?.OnSuccess(new LoginResult(new AccessToken(token)));
            });
        }
    }

    public class LoginResult : Java.Lang.Object
    {
        public LoginResult(AccessToken accessToken) { AccessToken = accessToken; }

        public AccessToken AccessToken { get; }
    }
}
