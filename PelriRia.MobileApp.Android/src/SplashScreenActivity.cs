/*
 * Launcher activity shown first at start-up. NoHistory drops it from the back stack once another
 * screen opens. The intent filter also routes the three custom actions here. OnCreate sets up
 * Xamarin.Forms, Xamarin.Essentials and the current-activity plugin, starts App Center with
 * analytics and crash reporting, colours the status bar, and then passes the launch intent to
 * HandleNotificationIntent. OnNewIntent sends intents that reach an already running instance
 * through the same handler before the base call.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Platforms.Android.Views;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.AndroidBase.Helpers;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Helpers;

namespace PelriRia.MobileApp.Android
{
    [Activity(
       Label = "PelriRia",
       MainLauncher = true,
       ScreenOrientation = ScreenOrientation.Portrait,
       Theme = "@style/PelriRia.SplashScreen",
       ResizeableActivity = true,
       NoHistory = true
       )]
    [IntentFilter(new[] { "open_url", "send_email", "action_in_data" },
                  Categories = new[] { "android.intent.category.DEFAULT" })]
    public class SplashScreenActivity : AndroidBase.SplashScreenActivityBase
    {
        public SplashScreenActivity()
            : base(Resource.Layout.StartupView)
        {
        }

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Forms flags take effect only when set before Forms.Init, so this order must be kept.
            Forms.SetFlags("Expander_Experimental");
            Forms.Init(this, bundle);
            Xamarin.Essentials.Platform.Init(this, bundle);
            CrossCurrentActivity.Current.Init(this, bundle);

            // Analytics and Crashes are passed to Start, so both services run from this point. The
            // two SetEnabledAsync calls below switch them on explicitly.
            Microsoft.AppCenter.AppCenter.Start("APPCENTER_APP_SECRET", typeof(Microsoft.AppCenter.Analytics.Analytics),
                                                typeof(Microsoft.AppCenter.Crashes.Crashes));
            Microsoft.AppCenter.AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Debug;
            Microsoft.AppCenter.Analytics.Analytics.SetEnabledAsync(true);
            Microsoft.AppCenter.Crashes.Crashes.SetEnabledAsync(true);

            StyleHelpers.SetStatusBarColor(this);

            // The launch intent is handled last, after every platform service above is
            // initialised.
            await ViewHelpers.HandleNotificationIntent(Intent);
        }

        protected override async void OnNewIntent(Intent intent) 
        {
            await ViewHelpers.HandleNotificationIntent(intent);
            base.OnNewIntent(intent);
        }

        protected override async void OnResume()
        {
            base.OnResume();
            var intent = Intent;
        }
    }
}
