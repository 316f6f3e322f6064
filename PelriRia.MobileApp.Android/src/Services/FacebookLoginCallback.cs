/*
 * Bridges the Facebook SDK's login callback to three settable delegates, so callers pass handlers
 * instead of subclassing. An unset delegate turns its event into a no-op.
 */
using System;
using Android.Runtime;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace PelriRia.MobileApp.Android.Services
{
    /// <summary>
    /// Extends Java.Lang.Object so the Java SDK can hold and invoke this instance.
    /// </summary>
    public class FacebookLoginCallback  : Java.Lang.Object, IFacebookCallback
    {
        public Action HandleCancel { get; set; }
        public Action<string> HandleError { get; set; }
        public Action<string> HandleSuccess { get; set; }

        public FacebookLoginCallback()
        {
        }

        public void OnCancel()
        {
            HandleCancel?.Invoke();
        }

        public void OnError(FacebookException error)
        {
            HandleError?.Invoke(error.LocalizedMessage);
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // Passes null when the result is not a LoginResult or carries no token.
            HandleSuccess?.Invoke(result.JavaCast<LoginResult>()?.AccessToken?.Token);
        }

    }
}
