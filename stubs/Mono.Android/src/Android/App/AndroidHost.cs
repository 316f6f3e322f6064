// Stand-in for the phone itself: the hooks through which a host program (the device) drives and watches the Android stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// The host's side of the Android stand-in. Everything the app does with the UI runs on one UI thread
    /// (the main looper); host calls that touch the app go through RunOnUiThread, then WaitIdle lets the
    /// posted work finish.
    /// </summary>
    public static class AndroidHost
    {
        static readonly List<Activity> activities = new List<Activity>();
        static readonly List<string> toasts = new List<string>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly SortedDictionary<int, Notification> notifications = new SortedDictionary<int, Notification>();
        static readonly List<Intent> externalIntents = new List<Intent>();
        static string dataFolder;

        /// <summary>
        /// The app's data folder; Context folders lie under it (files, cache, external/files, storage/TYPE).
        /// Setting it also points System.Environment's Personal folder at its "files" folder (FilesDir), as on
        /// Android, through XDG_DOCUMENTS_DIR, which .NET reads for Personal on Linux.
        /// </summary>
        public static string DataFolder
        {
            get => dataFolder ??= Path.Combine(Path.GetTempPath(), "android-data");
            set
            {
                dataFolder = Path.GetFullPath(value);
                var files = Path.Combine(dataFolder, "files");
                Directory.CreateDirectory(files);
                System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", files);
            }
        }

        /// <summary>Settings.Secure.AndroidId of this phone.</summary>
        public static string DeviceId { get; set; } = "9774d56d682e549c";

        public static string PackageName { get; set; } = "com.example.app";

        /// <summary>False: no active network, host names do not resolve.</summary>
        public static bool Online { get; set; } = true;

        /// <summary>Where Android.Util.Log and PrintStackTrace write (logcat); nowhere by default.</summary>
        public static TextWriter Log { get; set; } = TextWriter.Null;

        /// <summary>Exceptions that escaped work on the UI thread (a crash on a phone); written to Log when nobody listens.</summary>
        public static event Action<Exception> UncaughtException;

        internal static void ReportUncaught(Exception e)
        {
            if (UncaughtException != null)
                UncaughtException(e);
            else
                Log.WriteLine("FATAL EXCEPTION: main " + e);
        }

        public static bool IsUiThread => Looper.MainLooper.IsCurrentThread;

        /// <summary>Runs the action on the UI thread and waits for it; its exception is rethrown here.</summary>
        public static void RunOnUiThread(Action action) => RunOnUiThread(() => { action(); return 0; });

        public static T RunOnUiThread<T>(Func<T> func)
        {
            if (IsUiThread)
                return func();
            var done = new System.Threading.ManualResetEventSlim();
            T result = default;
            ExceptionDispatchInfo error = null;
            new Handler().Post(() =>
            {
                try { result = func(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e is TargetInvocationException t ? t.InnerException : e); }
                finally { done.Set(); }
            });
            done.Wait();
            error?.Throw();
            return result;
        }

        /// <summary>Waits until the UI thread has nothing queued or running; false when the timeout passed first.</summary>
        public static bool WaitIdle(int timeoutMs = 10000) => Looper.MainLooper.WaitIdle(timeoutMs);

        /// <summary>Creates the [Application] class and runs its OnCreate; Application.Context is then this instance.</summary>
        public static Application CreateApplication(System.Type type) => RunOnUiThread(() =>
        {
            ResourceIdManager.UpdateIdValues();
            var app = (Application)Create(type);
            Application.Context = app;
            app.OnCreate();
            return app;
        });

        /// <summary>Starts an activity class, as the launcher does.</summary>
        public static void StartActivity(System.Type type) => Start(new Intent(Application.Context, type));

        /// <summary>The activities alive, bottom first; the last one is on screen.</summary>
        public static IReadOnlyList<Activity> Activities { get { lock (activities) return activities.ToArray(); } }

        public static Activity TopActivity { get { lock (activities) return activities.LastOrDefault(); } }

        /// <summary>Dialogs showing, oldest first.</summary>
        public static IReadOnlyList<Dialog> Dialogs { get { lock (dialogs) return dialogs.ToArray(); } }

        /// <summary>Texts of every toast shown, oldest first.</summary>
        public static IReadOnlyList<string> Toasts { get { lock (toasts) return toasts.ToArray(); } }

        /// <summary>Notifications posted and not cancelled, by id; title and text are in Extras (Notification.ExtraTitle/ExtraText).</summary>
        public static IReadOnlyDictionary<int, Notification> Notifications { get { lock (notifications) return new Dictionary<int, Notification>(notifications); } }

        /// <summary>Intents that no class of the app handles (web links, e-mails, the store...), oldest first.</summary>
        public static IReadOnlyList<Intent> ExternalIntents { get { lock (externalIntents) return externalIntents.ToArray(); } }

        /// <summary>The options menu the activity made in OnCreateOptionsMenu (null if none).</summary>
        public static IMenu OptionsMenu(Activity activity) => activity.optionsMenu;

        /// <summary>Selects an options-menu item of the top activity (Android.Resource.Id.Home: the toolbar's up/drawer button).</summary>
        public static bool SelectMenuItem(int itemId) => RunOnUiThread(() =>
        {
            var activity = TopActivity;
            var item = activity?.optionsMenu?.FindItem(itemId) ?? new MenuItem(itemId, null);
            if (itemId == Android.Resource.Id.Home && activity is AndroidX.AppCompat.App.AppCompatActivity compat && compat.toolbar?.PerformNavigationClick() == true)
                return true;
            return activity != null && activity.OnOptionsItemSelected(item);
        });

        /// <summary>The back key: cancels the top dialog if one shows, else the top activity's OnBackPressed.</summary>
        public static void Back() => RunOnUiThread(() =>
        {
            var dialog = Dialogs.LastOrDefault();
            if (dialog != null)
                dialog.Cancel();
            else
                TopActivity?.OnBackPressed();
        });

        /// <summary>A tap: a row of a list view is an item click of the list, anything else a click of the view.</summary>
        public static bool Tap(View view) => RunOnUiThread(() =>
            view.Parent is AdapterView list ? list.PerformItemClick(view, list.IndexOfChild(view), list.IndexOfChild(view)) : view.PerformClick());

        /// <summary>Typing: an edit field gets the text, a seek bar is dragged to the number, a check box follows "true"/"false".</summary>
        public static void Type(View view, string text) => RunOnUiThread(() =>
        {
            view.RequestFocus();
            switch (view)
            {
                case SeekBar seek: seek.Drag(int.Parse(text)); break;
                case CompoundButton check: check.Checked = bool.Parse(text); break;
                case TextView field: field.Text = text; break;
            }
        });

        /// <summary>The keyboard's action key (Done, Go...) on an edit field.</summary>
        public static void EditorAction(TextView view, Views.InputMethods.ImeAction action) => RunOnUiThread(() => view.OnEditorAction(action));

        public static void TapNotification(int id) => RunOnUiThread(() =>
        {
            var n = Notifications.TryGetValue(id, out var found) ? found : null;
            if (n == null)
                return;
            if (n.AutoCancel)
                Cancel(id);
            n.ContentIntent?.Send();
        });

        public static void DismissNotification(int id) => RunOnUiThread(() =>
        {
            if (Notifications.TryGetValue(id, out var n) && !n.Ongoing)
            {
                Cancel(id);
                n.DeleteIntent?.Send();
            }
        });

        /// <summary>What the app gave a WebView: its loads, scripts run and JavaScript interfaces by name.</summary>
        public static IReadOnlyList<string> LoadedUrls(WebView view) => view.loads.ToArray();

        public static IReadOnlyList<string> EvaluatedScripts(WebView view) => view.scripts.ToArray();

        public static IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces(WebView view) => new Dictionary<string, Java.Lang.Object>(view.interfaces);

        /// <summary>What an image view shows: the drawable resource's name, "bitmap", a colour, or null.</summary>
        public static string ImageSource(ImageView view) => view.Drawable switch
        {
            null => null,
            Graphics.Drawables.BitmapDrawable => "bitmap",
            Graphics.Drawables.ColorDrawable c => c.Color.ToString(),
            var d => ResourceName(d.ResourceId),
        };

        /// <summary>The name of a resource id ("content_frame"), or null.</summary>
        public static string ResourceName(int id) => Content.Res.ResourceTable.Name(id);

        /// <summary>The id of a name of the given kind ("id", "layout"...), 0 if none.</summary>
        public static int ResourceId(string kind, string name) => Content.Res.ResourceTable.Find(kind, name);

        // Recording, and the activity stack, for the stand-in's classes.
        internal static void Toast(string text) { lock (toasts) toasts.Add(text); }

        internal static void Showing(Dialog dialog, bool showing)
        {
            lock (dialogs)
            {
                dialogs.Remove(dialog);
                if (showing)
                    dialogs.Add(dialog);
            }
        }

        internal static void Notify(int id, Notification n) { lock (notifications) notifications[id] = n; }

        internal static void Cancel(int id) { lock (notifications) notifications.Remove(id); }

        internal static object Create(System.Type type)
        {
            try
            {
                return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true)
                    : Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                        new object[] { Java.Lang.Object.NewHandle(), JniHandleOwnership.DoNotTransfer }, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Answers a request for a result that went to another app (see ExternalIntents): the activity's OnActivityResult.</summary>
        public static void ActivityResult(Activity activity, int requestCode, Result resultCode, Intent data) =>
            RunOnUiThread(() => activity.PerformActivityResult(requestCode, resultCode, data));

        internal static void Start(Intent intent, Activity caller = null, int requestCode = -1)
        {
            if (intent.Component != null && typeof(Activity).IsAssignableFrom(intent.Component))
                new Handler().Post(() => Launch(intent, caller, requestCode));
            else
                lock (externalIntents) externalIntents.Add(intent);
        }

        static void Launch(Intent intent, Activity caller, int requestCode)
        {
            var top = TopActivity;
            var attribute = intent.Component.GetCustomAttribute<ActivityAttribute>();
            if (top != null && top.GetType() == intent.Component && !top.IsFinishing
                && (attribute?.LaunchMode == Content.PM.LaunchMode.SingleTop || intent.Flags.HasFlag(ActivityFlags.SingleTop)))
            {
                top.PerformPause();
                top.PerformNewIntent(intent);
                top.PerformResume();
                return;
            }
            ResourceIdManager.UpdateIdValues();
            var activity = (Activity)Create(intent.Component);
            activity.Intent = intent;
            if (caller != null && requestCode >= 0)
                activity.resultTo = (caller, requestCode);
            lock (activities) activities.Add(activity);
            if (top?.state == Activity.State.Resumed)
                top.PerformPause();
            activity.PerformCreate();
            if (!activity.IsFinishing)
            {
                activity.PerformStart();
                activity.PerformResume();
            }
            if (top != null && top.state == Activity.State.Paused)
            {
                top.PerformStop();
                if (top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    top.Finish();
            }
        }

        internal static void Finish(Activity activity) => new Handler().Post(() =>
        {
            bool wasTop;
            lock (activities)
            {
                wasTop = activities.LastOrDefault() == activity;
                if (!activities.Remove(activity))
                    return;
            }
            if (activity.state == Activity.State.Resumed)
                activity.PerformPause();
            var (caller, requestCode) = activity.resultTo;
            if (caller != null && !caller.IsDestroyed)
                caller.PerformActivityResult(requestCode, activity.resultCode, activity.resultData);
            var next = TopActivity;
            if (wasTop && next != null && next.state != Activity.State.Resumed)
            {
                next.PerformStart();
                next.PerformResume();
            }
            if (activity.state == Activity.State.Paused || activity.state == Activity.State.Started)
                activity.PerformStop();
            activity.PerformDestroy();
        });
    }
}
