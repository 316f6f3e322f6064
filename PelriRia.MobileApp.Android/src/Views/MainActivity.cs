/*
 * Hosts the app's main screen: toolbar, navigation drawer and the fragments shown under the main
 * view model. OnCreate relies on BaseActivity having already set the content and toolbar, then
 * wires up media playback headers, the drawer toggle, notification channels and the launch intent,
 * and registers the Firebase token. Fragments call ShowHamburguerMenu or ShowBackButton to switch
 * the toolbar button, and OnBackPressed uses the back stack depth to pick between popping,
 * restoring the hamburger and leaving the app. While resumed, the instance listens for background
 * download messages.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using PelriRia.Mobile.ViewModels;
using Google.Android.Material.Navigation;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using AndroidX.AppCompat.App;
using AndroidX.Core.View;
using AndroidX.DrawerLayout.Widget;
using Xamarin.Forms;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Business.Reporting;
using MvvmCross;
using PelriRia.MobileApp.Android.Views.Base;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using MediaManager;
using Plugin.CurrentActivity;
using Android.Gms.Extensions;

namespace PelriRia.MobileApp.Android.Views
{
    /// <summary>
    /// With SingleTop, an intent aimed at an instance already on top goes to OnNewIntent instead of
    /// creating a new activity. The filter accepts the three listed custom actions.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(Label = "Home", Theme = "@style/PelriRia.Common",
     LaunchMode = LaunchMode.SingleTop,
     WindowSoftInputMode = SoftInput.AdjustNothing,
     Name = "pelriRia.mobileApp.android.views.mainActivity")]
    [IntentFilter(new[] { "open_url", "send_email", "action_in_data" }, Categories = new[] { Intent.CategoryDefault })]
    public class MainActivity : BaseActivity<MainViewModel>
    {
        // Records whether the back listener is already on the drawer toggle, so ShowBackButton
        // does not replace it on each call.
        private bool toolBarNavigationListenerIsRegistered;
        // Holds the instance that last subscribed to download messages, so the next resume can
        // remove that subscription even when it belongs to an older instance.
        private static MainActivity downloadListener;

        public override int LayoutId => Resource.Layout.view_main;

        public AndroidX.DrawerLayout.Widget.DrawerLayout DrawerLayout { get; private set; }
        public ActionBarDrawerToggle DrawerToggle { get; private set; }

        // async void: exceptions after the first await cannot be caught by the caller, which is
        // why the Firebase part has its own try/catch.
        protected override async void OnCreate(Bundle bundle)
        {           
            // The base call sets the layout and Toolbar; everything below depends on them.
            base.OnCreate(bundle);
            CrossCurrentActivity.Current.Init(this, bundle);

            CrossMediaManager.Current.Init(this);
            // The media manager is a shared instance, so the header is added only if missing and
            // keeps the token of the first activity that set it.
            if (!CrossMediaManager.Current.RequestHeaders.ContainsKey("YS-AUTH"))
            {
                CrossMediaManager.Current.RequestHeaders.Add("YS-AUTH", ViewModel.Token);
            }
            Mvx.IoCProvider.RegisterSingleton<IMediaManager>(CrossMediaManager.Current);

            DrawerLayout = FindViewById<AndroidX.DrawerLayout.Widget.DrawerLayout>(Resource.Id.view_main_layout);
            // The toolbar passed in is the one found by BaseActivity; the two strings are the
            // accessibility descriptions for open and close.
            DrawerToggle = new ActionBarDrawerToggle(
                this,
                DrawerLayout,
                Toolbar,
                Resource.String.drawerOpenDescription,
                Resource.String.drawerCloseDescription
                );
            DrawerToggle.OnDrawerOpened(DrawerLayout);
            DrawerLayout.AddDrawerListener(DrawerToggle);

            // Syncs the indicator with the drawer's real state after the OnDrawerOpened call
            // above.
            DrawerToggle.SyncState();

            toolbarYsLogo.Click += ToolbarYsLogo_Click;

            // A null bundle means a fresh start rather than a restore, so the menu is shown only
            // once and restored state is not pushed again.
            if (bundle == null)
                ViewModel.ShowMenu();

            NotificationsUtilities.CreateNotificationChannel(this, NotificationImportance.High, "PelririaChannel#449", "PelririaMainNotificationChannel");
            NotificationsUtilities.CreateNotificationChannel(this, NotificationImportance.Low, "PelririaDownloadChannel#789", "PelririaDownloadsNotificationChannel");

            // Processes any notification payload carried by the launch intent.
            await ViewHelpers.HandleNotificationIntent(this.Intent);

            // Failure to get or save the token is only reported, so the rest of start-up is not
            // affected.
            try
            {
                var deviceToken = await Firebase.Iid.FirebaseInstanceId.Instance.GetInstanceId().AsAsync<Firebase.Iid.IInstanceIdResult>();
                await NotificationsUtilities.SaveFirebaseToken(deviceToken.Token);
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(
                    $"### Cannot register to firebase and get firebase token. ExceptionMessage: {ex.Message}\n StackTrace: {ex.StackTrace}", "OnCreate", "MainActivity", LogLevel.Error);
            }
        }

        // Handles the notification in the new intent before the base processes it.
        protected override async void OnNewIntent(Intent intent)
        {
            await ViewHelpers.HandleNotificationIntent(intent);
            base.OnNewIntent(intent);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Removes this instance's download subscription so a destroyed activity does not start
            // downloads.
            MessagingCenter.Instance.Unsubscribe<object, ProductFileService.DownloadProductBackgroundMessage>(this, "StartBackgroundDownload");
        }

        protected override async void OnResume()
        {
            // Unsubscribes the last resumed instance first (this one, or an older one still in the stack) because
            // OnResume runs many times. Without it each resume would add another handler and start duplicate downloads.
            MessagingCenter.Instance.Unsubscribe<object, ProductFileService.DownloadProductBackgroundMessage>(downloadListener ?? this, "StartBackgroundDownload");
            downloadListener = this;
            // Each message starts a download through this instance, using the product carried in
            // the message.
            MessagingCenter.Instance.Subscribe<object, ProductFileService.DownloadProductBackgroundMessage>(this, "StartBackgroundDownload", (s, downl) =>
            {
                ViewHelpers.StartDownload(this, downl.Product, downl);
            });

            base.OnResume();
            // Handles the activity's current Intent on every resume, not only at creation.
            await ViewHelpers.HandleNotificationIntent(this.Intent);
        }

        private async void ToolbarYsLogo_Click(object sender, EventArgs e)
        {
            await ViewModel.BackHome();
        }

        // When the hamburger is shown, tapping Home opens the drawer and reports the tap as
        // handled; otherwise it returns false so BaseActivity's handler treats Home as back.
        private bool HandleBackPressed()
        {
            if (DrawerToggle.DrawerIndicatorEnabled)
            {
                DrawerLayout.OpenDrawer(GravityCompat.Start);
                return true;
            }
            return false;
        }

        // Clearing the listener and the flag lets the next ShowBackButton set a new one.
        public void ShowHamburguerMenu()
        {
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            DrawerToggle.DrawerIndicatorEnabled = true;
            DrawerToggle.ToolbarNavigationClickListener = null;
            toolBarNavigationListenerIsRegistered = false;
        }

        /// <summary>
        /// The toolbar shows the up arrow instead of the hamburger; its tap goes back like the back
        /// key. The listener is set once until ShowHamburguerMenu removes it.
        /// </summary>
        public void ShowBackButton()
        {
            DrawerToggle.DrawerIndicatorEnabled = false;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            if (!toolBarNavigationListenerIsRegistered)
            {
                DrawerToggle.ToolbarNavigationClickListener = new AndroidBase.Shared.ActionClickListener(OnBackPressed);
                toolBarNavigationListenerIsRegistered = true;
            }
        }

        public override void OnBackPressed()
        {
            // An open drawer is closed first; back never pops a screen while the drawer is open.
            if (DrawerLayout != null && DrawerLayout.IsDrawerOpen(GravityCompat.Start))
            {
                DrawerLayout.CloseDrawers();
            }
            else
            {
                var count = SupportFragmentManager.BackStackEntryCount;
                // With 2 entries, the pop leaves 1, the root screen, so the hamburger is restored
                // before popping. With 1 or 0 entries the app finishes this activity and those
                // below it in the task.
                if (count > 1)
                {
                    if (count == 2)
                    {
                        ShowHamburguerMenu();
                    }
                    base.OnBackPressed();
                }
                else
                {
                    FinishAffinity();
                }
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Once this returns false, base.OnOptionsItemSelected reaches BaseActivity, which
                // calls OnBackPressed for Home.
                return HandleBackPressed() || base.OnOptionsItemSelected(item);
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
