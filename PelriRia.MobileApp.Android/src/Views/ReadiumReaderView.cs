/*
 * Hosts an EPUB reader built on an EpubViewer. OnCreate passes the viewer its password, folder,
 * book name and bookmark service, hooks its callbacks, builds a UserSettings from the saved font,
 * night mode, brightness and start position, and starts the viewer's local server on a background
 * task. Failures there lead to an error dialog whose button closes the activity. Notifications
 * from the viewer are strings such as "name/arg", routed through notificationHandlers to handlers
 * that store settings on the view model, change brightness or close the book. Each page change
 * after the first is passed to the view model and to the viewer's percent display. Finish stops
 * the server and then disposes the viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using EpubDotNet.Core.Droid;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.AndroidBase.Helpers;
using PelriRia.MobileApp.Android.Utilities;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Services;
using EpubDotNet.Core.Data;
using EpubDotNet.Core.Services;

namespace PelriRia.MobileApp.Android.Views
{
    [MvxActivityPresentation]
    [Activity(
    Label = "Reader",
    Theme = "@style/PelriRia.Common",
    ConfigurationChanges = ConfigChanges.Orientation
        | ConfigChanges.KeyboardHidden
        | ConfigChanges.Keyboard
        | ConfigChanges.ScreenLayout
        | ConfigChanges.UiMode
        | ConfigChanges.ScreenSize
)]

    public class ReadiumReaderView : MvxActivity<ReadiumReaderViewModel>
    {
        EpubViewer viewer;
        /// <summary>
        /// Maps a notification name, the text before the first '/', to its handler; names not in
        /// the map are ignored.
        /// </summary>
        Dictionary<string, Action<string, string[]>> notificationHandlers;
        int originalLuminosity;
        /// <summary>
        /// False until the first page change arrives; that first event only sets it to true and is
        /// not reported.
        /// </summary>
        bool epubLoaded;
        

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.readium_reader_layout);
            this.SetStatusBarColor();
            originalLuminosity = ScreenLuminosity;

            viewer = FindViewById<EpubViewer>(Resource.Id.epubViewer);
            this.DisableScreenShots();

            try
            {
                viewer.Password = ViewModel.Password;
                viewer.EpubsFolder = ViewModel.BaseDirectory;
                viewer.EpubName = ViewModel.EpubName;
                viewer.EpubBookmarkService = Mvx.IoCProvider.Resolve<IEpubBookmarkService>();
                viewer.Init(this);

                // The viewer's back button marks the result as Ok and then goes through the same
                // back handling as the device key.
                viewer.OnBackClicked = () =>
                {
                    SetResult(Result.Ok);
                    OnBackPressed();
                };
                epubLoaded = false;
                // The viewer may call back off the UI thread, so handling is moved onto it.
                viewer.OnPageChanged = arg => RunOnUiThread(() => OnPageChanged(arg.Viewer, arg.State));
                viewer.OnNotify = HandleReadiumNotification;
                notificationHandlers = new Dictionary<string, Action<string, string[]>>
                {
                    { "changeBrightness", HandleBrightnessChange },
                    { "closeBook", HandleCloseBook },
                    { "fontSizeIncreased", HandleFontSizeIncreased },
                    { "fontSizeDecreased", HandleFontSizeDecreased },
                    { "fontChanged", HandleFontChanged },
                    { "nightModeChanged", HandleNightModeChanged },
                };

                // Empty strings stand for no saved position when the view model has no initial
                // status.
                var cfi = "";
                var idRef = "";
                if (ViewModel.InitialStatusModel != null)
                {
                    idRef = ViewModel.InitialStatusModel.IdRef;
                    cfi = ViewModel.InitialStatusModel.ContentCFI;
                }

                // The font is stored as text but passed as a number; an empty name gives 0 and
                // non-numeric text throws, which lands in the catch below and shows the error
                // dialog.
                var readiumUserSettings = new UserSettings(
                    string.IsNullOrWhiteSpace(ViewModel.UserSettings.FontName) ? 0 : int.Parse(ViewModel.UserSettings.FontName),
                    ViewModel.UserSettings.FontSize,
                    ViewModel.UserSettings.NightMode,
                    originalLuminosity,
                    idRef,
                    cfi);

                // The server starts on a background task, so failures inside it are not caught by
                // the catch block below; they are handled by the continuation instead.
                Task.Factory.StartNew(() => viewer.StartEpubServer(ViewModel.ProductId, readiumUserSettings))
                    .ContinueWith(t => RunOnUiThread(() =>
                    {
                        ErrorReportingUtility.Report(t.Exception);
                        ShowParserError();
                    }), TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception)
            {
                ShowParserError();
            }
        }

        /// <summary>
        /// The book could not be opened: the error dialog, whose button closes the reader.
        /// </summary>
        private void ShowParserError()
        {
            Mvx.IoCProvider.Resolve<IDialogService>().ShowAlertDialog(
                ViewModel.LocalizedText("ReadiumParser_ErrorTitle"), 
                ViewModel.LocalizedText("ReadiumParser_ErrorDescription"), 
                ViewModel.LocalizedText("ReadiumParser_ErrorButton"),
                () => Finish());
        }

        public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // The listed ConfigurationChanges keep the activity alive on rotation or resize, so
            // this runs instead of a restart and refits the book to the new size.
            viewer.FitToScreen();
        }

        public override void Finish()
        {
            epubLoaded = false;
            // The server is stopped before the viewer is disposed; a dispose error is reported,
            // but base.Finish still runs so the activity closes.
            viewer.StopEpubServer();
            try
            {
                viewer.Dispose();
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }
            base.Finish();
        }

        public int ScreenLuminosity
        {
            get
            {
                // Same brightness reading as the PDF reader: the system setting first, then the
                // window value cast to int, then 0.
                try
                {
                    return global::Android.Provider.Settings.System.GetInt(ContentResolver, "screen_brightness");
                }
                catch
                {
                    try
                    {
                        return (int)Window.Attributes.ScreenBrightness;
                    }
                    catch
                    {
                        return 0;
                    }
                }
            }
            set
            {
                WindowManagerLayoutParams lp = new WindowManagerLayoutParams();
                // Values of 0 or less are raised to 1 before dividing by 255, so 128 becomes about
                // 0.50.
                var intensity = value > 0 ? value : 1;
                lp.CopyFrom(Window.Attributes);
                lp.ScreenBrightness = intensity / 255.0f;
                Window.Attributes = lp;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel.ReaderStatService.ResumeReading();
            // The screen is kept on only while the reader is in the foreground; OnPause clears the
            // flag again.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }

        protected override void OnPause()
        {
            base.OnPause(); 
            ViewModel.ReaderStatService.StopReading();
            Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            ViewModel.ReaderStatService.StopReading();
            // Puts back the brightness captured in OnCreate before the view model's back command
            // runs.
            ScreenLuminosity = originalLuminosity;
            ViewModel.BackCommand.Execute();
        }


        void HandleNightModeChanged(string name, string[] args)
        {
            // Single throws unless there is exactly one argument, and bool.Parse accepts "true" or
            // "false" in any case; the dispatcher reports either failure.
            var enabled = bool.Parse(args.Single());
            ViewModel.UserSettings.NightMode = enabled;
        }

        void HandleFontChanged(string name, string[] args)
        {
            var font = args.Single();
            ViewModel.UserSettings.FontName = font;
        }

        void HandleFontSizeDecreased(string name, string[] args)
        {
            var index = Convert.ToInt32(args.Single());
            // Both font-size handlers store the index sent by the viewer instead of stepping the
            // current size.
            ViewModel.UserSettings.FontSize = index;
        }

        void HandleFontSizeIncreased(string name, string[] args)
        {
            var index = Convert.ToInt32(args.Single());
            ViewModel.UserSettings.FontSize = index;
        }

        void HandleCloseBook(string name, string[] args)
        {
            ViewModel.ReaderStatService.StopReading();
            RunOnUiThread(() =>
            {
                try
                {
                    // A synthetic back press, down then up, sends the close through the activity's
                    // back handling, which stops stats, restores brightness and runs BackCommand.
                    DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
                    DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Back));
                }
                catch (Exception ex)
                {
                    ErrorReportingUtility.Report(ex);
                }
            });
        }

        void HandleBrightnessChange(string name, string[] args)
        {
            // The value is in the 0 to 255 scale that the ScreenLuminosity setter expects.
            var luminosity = Convert.ToInt32(args.Single());

            RunOnUiThread(() =>
            {
                // Window attributes are changed on the UI thread.
                ScreenLuminosity = luminosity;
            });
        }

        void HandleReadiumNotification(string notif)
        {
            if (string.IsNullOrWhiteSpace(notif))
            {
                return;
            }

            // Splitting on '/' and dropping empty parts turns "changeBrightness/120" into name
            // "changeBrightness" with arguments ["120"], and "fontChanged//3" into arguments
            // ["3"].
            var parts = notif.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var name = parts.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(name) || !notificationHandlers.ContainsKey(name))
            {
                return;
            }

            try
            {
                // The handler gets the full notification text and only the parts after the name;
                // an exception inside it is reported and not rethrown.
                notificationHandlers[name](notif, parts.Skip(1).ToArray());
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
            }
        }

        void OnPageChanged(EpubViewer currentViewer, ReadingState state)
        {
            if (!epubLoaded)
            {
                // The first event after loading only marks the book as loaded, so it is not
                // reported as a page turn.
                epubLoaded = true;
                return;
            }

            var progress = state.Progress();

            ViewModel.OnPageTurned(
                progress,
                state.Percent(),
                state.PageSize(),
                state.ContentCFI,
                state.IdRef
            );

            RunOnUiThread(() =>
            {
                try
                {
                    // The double cast drops the fraction, so 42.7 percent is shown as 42.
                    currentViewer.UpdatePercentProgress((Decimal)(int)state.Percent());
                }
                catch (Exception ex)
                {
                    ErrorReportingUtility.Report(ex);
                }
            });
        }

        void UnlockOrientation()
        {
            // Hands orientation back to the system and sensor.
            RequestedOrientation = ScreenOrientation.Unspecified;
        }

        void LockOrientation()
        {
            var orientation = RequestedOrientation;
            // Locks to the current rotation: 0 gives portrait, 90 landscape, 180 reverse portrait,
            // and any other value, such as 270, gives reverse landscape.
            switch (WindowManager.DefaultDisplay.Rotation)
            {
                case SurfaceOrientation.Rotation0:
                    orientation = ScreenOrientation.Portrait;
                    break;
                case SurfaceOrientation.Rotation90:
                    orientation = ScreenOrientation.Landscape;
                    break;
                case SurfaceOrientation.Rotation180:
                    orientation = ScreenOrientation.ReversePortrait;
                    break;
                default:
                    orientation = ScreenOrientation.ReverseLandscape;
                    break;
            }
            RequestedOrientation = orientation;
        }
    }
}
