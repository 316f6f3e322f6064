/*
 * Activity that plays audio through MediaManager and shows a Xamarin.Forms AudioPlayerPage
 * embedded as a support fragment. OnCreate sets up MediaManager for this activity, sets the
 * notification icon, disables screenshots, embeds the page and then starts playback with the busy
 * flag raised. A failure is reported with the product id and thrown again; the busy flag is
 * cleared either way. SingleTop reuses the instance already on top, and the listed configuration
 * changes are handled without recreating the activity, so playback and page stay in place.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross;
using MvvmCross.ViewModels;
using MediaManager;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Xamarin.Forms.Platform.Android;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Android.Views.Base;
using PelriRia.MobileApp.Business;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.Android.Views
{
    [Activity(Label = "Audio", Theme = "@style/PelriRia.Common", LaunchMode = LaunchMode.SingleTop, 
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard | ConfigChanges.ScreenSize | ConfigChanges.ScreenLayout | ConfigChanges.UiMode)]
    [MvxActivityPresentation]
    public class NativeFormsAudioPlayerView : BaseActivity<AudioPlayerViewModel>
    {
        RalvaLio.Pages.AudioPlayerPage _audioPlayerPage;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        public override int LayoutId
        {
            get { return Resource.Layout.NativeFormsAudioPlayerView; }
        }

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            MediaManager.MediaManagerExtensions.Init(CrossMediaManager.Current, this);
            // must be an int of an Android drawable
            // WARNING: Do NOT pass a string path here. It WILL crash
            ((MediaManagerImplementation)CrossMediaManager.Current).NotificationIconResource = Resource.Drawable.mm_ic_launcher;
            
            this.DisableScreenShots();
            
            // The page is embedded before playback starts, so it is already bound when the view
            // model starts the player.
            InitNativeFormsAudioPlayerView();
            try
            {
                ViewModel.NewIsBusy = true;
                ViewModel.SelectPlayingStrategy();
                ViewModel.StartPlayer();

                // Attached inside the try after playback starts, so the logo handler is not added
                // if starting fails.
                toolbarYsLogo.Click += ToolbarYsLogo_Click;
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report($"### Error occured while opening audio book with Id : {ViewModel.Product.Id}, ExceptionMessage: {ex.Message}, ExceptionStacktrace: {ex.StackTrace}", LogLevel.Error);
                // Rethrows after reporting, so the failure still surfaces to the caller.
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the busy flag is not left raised.
                ViewModel.NewIsBusy = false;
            }
        }

        private async void ToolbarYsLogo_Click(object sender, EventArgs e)
        {
            await ViewModel.BackHome();
        }

        void InitNativeFormsAudioPlayerView()
        {
            // The current top activity supplies the Android context used to build the Forms
            // fragment.
            var currentTopActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            _audioPlayerPage = new RalvaLio.Pages.AudioPlayerPage();
            _audioPlayerPage.BindingContext = ViewModel;

            var fragment = _audioPlayerPage.CreateSupportFragment(currentTopActivity.Activity);

            // CommitAllowingStateLoss commits even when activity state was already saved, at the
            // cost of the transaction possibly being lost on restore.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.FormsContainer, fragment)
                .CommitAllowingStateLoss();
            // On every view model property change the handler sets the page's BindingContext to
            // the view model again.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _audioPlayerPage.BindingContext = ViewModel;
        }

    }
}
