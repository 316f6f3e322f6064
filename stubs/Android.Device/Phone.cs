// Device stand-in (host of the app): starts the app as Android does and answers typed commands about its screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Java.Interop;
using Newtonsoft.Json.Linq;
using Forms = Xamarin.Forms;
using View = Android.Views.View;

namespace Android.Device
{
    /// <summary>The phone. One per process: the Android stand-in and the app keep their state in statics.</summary>
    public sealed class Phone
    {
        /// <summary>A line of the screen; Target is what tap/type reach (a view, a Forms element, a menu item...).</summary>
        sealed class Item
        {
            public string Path, Text, Line;
            public object Target;
        }

        sealed class NotificationRef { public int Id; }

        static readonly object Home = new object();
        static int started;
        readonly List<string> events = new List<string>();
        readonly HashSet<Notification> notificationsSeen = new HashSet<Notification>();
        int toastsSeen, intentsSeen, browserSeen, emailsSeen, reportsSeen, trackedSeen, loggedSeen;
        Firebase.Messaging.FirebaseMessagingService messaging;

        /// <summary>
        /// Creates the [Application] class, starts the MainLauncher activity and, once it is up and before the
        /// setup resolves anything (the splash queues the setup behind this call), calls its exported
        /// MockServiceUrl with the API's address, as a test driver does on a phone. Returns when the first screen
        /// after the splash shows.
        /// </summary>
        public static Phone Start(string apiUrl, string dataFolder, string deviceId = null, TextWriter log = null)
        {
            // MvvmCross's setup and the app start are once per process, as on a phone: a restart is a new device process.
            if (Interlocked.Exchange(ref started, 1) == 1)
                throw new InvalidOperationException("the app is already started in this process");
            AndroidHost.DataFolder = dataFolder;
            if (deviceId != null)
                AndroidHost.DeviceId = deviceId;
            if (log != null)
                AndroidHost.Log = log;
            // The package name is the one the app's manifest declares, as Android gives it.
            var app = typeof(PelriRia.MobileApp.Android.MainApplication).Assembly;
            using (var manifest = app.GetManifestResourceStream(app.GetManifestResourceNames().Single(n => n.EndsWith(".AndroidManifest.xml"))))
                AndroidHost.PackageName = System.Xml.Linq.XDocument.Load(manifest).Root.Attribute("package").Value;
            Xamarin.Essentials.FileSystem.AppDataDirectory = Path.Combine(AndroidHost.DataFolder, "files");
            Xamarin.Essentials.MainThread.Dispatcher = action => new Handler(Looper.MainLooper).Post(action);
            HttpWatch.Start();
            var phone = new Phone();
            AndroidHost.UncaughtException += e =>
            {
                AndroidHost.Log.WriteLine("FATAL EXCEPTION: main " + e);
                phone.Add("crash: " + e.GetType().Name + ": " + e.Message);
            };
            var types = app.GetTypes();
            AndroidHost.CreateApplication(types.Single(t => t.IsDefined(typeof(ApplicationAttribute))));
            var launcher = types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            AndroidHost.StartActivity(launcher);
            AndroidHost.RunOnUiThread(() =>
            {
                var splash = AndroidHost.Activities.First(a => a.GetType() == launcher);
                launcher.GetMethods().Single(m => m.GetCustomAttribute<ExportAttribute>()?.Name == "MockServiceUrl").Invoke(splash, new object[] { apiUrl });
            });
            phone.Settle(30000, () => AndroidHost.TopActivity?.GetType() != launcher);
            // Firebase makes the device's push token at the app's first start on a data folder and hands it to the app's service.
            var tokenFile = Path.Combine(AndroidHost.DataFolder, "firebase-token");
            if (!File.Exists(tokenFile))
            {
                var token = Gms.Extensions.TasksExtensions.AsAsync<Firebase.Iid.IInstanceIdResult>(Firebase.Iid.FirebaseInstanceId.Instance.GetInstanceId()).Result.Token;
                Task.Run(() => phone.Messaging().OnNewToken(token)).Wait();
                File.WriteAllText(tokenFile, token);
            }
            return phone;
        }

        /// <summary>The phone's connection, as Android and Essentials see it.</summary>
        public static void SetOnline(bool online)
        {
            AndroidHost.Online = online;
            Xamarin.Essentials.Connectivity.Offline = !online;
        }

        /// <summary>Runs one command line; returns what it printed and what the app showed meanwhile (null after quit).</summary>
        public string Execute(string line)
        {
            var parts = line.Trim().Split(' ', 2);
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            var restParts = rest.Split(' ', 2);
            string output = "";
            try
            {
                switch (parts[0])
                {
                    case "": return "";
                    case "quit": return null;
                    case "screen": output = string.Join("", AndroidHost.RunOnUiThread(Screen).Select(i => i.Line + "\n")); break;
                    case "tap": Tap(Find(rest)); break;
                    case "type": TypeText(Find(restParts[0]), restParts.Length > 1 ? restParts[1] : ""); break;
                    case "done": Done(Find(rest)); break;
                    case "dismiss": AndroidHost.DismissNotification(((NotificationRef)Find(rest)).Id); break;
                    case "back": AndroidHost.Back(); break;
                    case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture))); break;
                    case "js": Js(restParts[0], restParts.Length > 1 ? restParts[1] : ""); break;
                    case "push": Push(JObject.Parse(rest)); break;
                    // The phone's Facebook account: its token for the logins (none: they cancel), or "error" for the next one.
                    case "facebook":
                        if (restParts[0] == "error")
                            Xamarin.Facebook.Login.LoginManager.NextLoginError = restParts.Length > 1 ? restParts[1] : "Facebook login failed";
                        else
                            Xamarin.Facebook.Login.LoginManager.DeviceAccessToken = rest == "" ? null : rest;
                        break;
                    case "offline":
                    case "online": SetOnline(parts[0] == "online"); break;
                    default: output = "commands: screen, tap <id>, type <id> <text>, done <id>, dismiss <notification>, back, wait <seconds>, js <interface> <method> <args>, push <json>, facebook <token> | error [message], offline, online, quit\n"; break;
                }
            }
            catch (Exception e)
            {
                output = "error: " + (e is TargetInvocationException t ? t.InnerException : e).Message + "\n";
            }
            Settle();
            return output + Events();
        }

        /// <summary>What the app showed since the last call: toasts, notifications, opened addresses, e-mails, crashes, error reports, tracked events.</summary>
        public string Events()
        {
            var toasts = AndroidHost.Toasts;
            for (; toastsSeen < toasts.Count; toastsSeen++)
                Add("toast: " + toasts[toastsSeen]);
            foreach (var n in AndroidHost.Notifications.Where(n => notificationsSeen.Add(n.Value)))
                Add($"notification#{n.Key}: {n.Value.Extras.GetString(Notification.ExtraTitle)} | {n.Value.Extras.GetString(Notification.ExtraText)}");
            var intents = AndroidHost.ExternalIntents;
            for (; intentsSeen < intents.Count; intentsSeen++)
                Add(intents[intentsSeen].Action == Content.Intent.ActionView ? "opened: " + intents[intentsSeen].Data : "intent: " + intents[intentsSeen]);
            lock (Xamarin.Essentials.Browser.Opened)
                for (; browserSeen < Xamarin.Essentials.Browser.Opened.Count; browserSeen++)
                    Add("opened: " + Xamarin.Essentials.Browser.Opened[browserSeen]);
            lock (Xamarin.Essentials.Email.Composed)
                for (; emailsSeen < Xamarin.Essentials.Email.Composed.Count; emailsSeen++)
                    Add($"e-mail: to {string.Join(", ", Xamarin.Essentials.Email.Composed[emailsSeen].To ?? new List<string>())}: {Xamarin.Essentials.Email.Composed[emailsSeen].Subject}");
            lock (Microsoft.AppCenter.Crashes.Crashes.Reports)
                for (; reportsSeen < Microsoft.AppCenter.Crashes.Crashes.Reports.Count; reportsSeen++)
                {
                    AndroidHost.Log.WriteLine("error report: " + Microsoft.AppCenter.Crashes.Crashes.Reports[reportsSeen].Exception);
                    Add("error report: " + Microsoft.AppCenter.Crashes.Crashes.Reports[reportsSeen].Exception?.Message);
                }
            var tracked = Microsoft.AppCenter.Analytics.Analytics.Events;
            lock (tracked)
                for (; trackedSeen < tracked.Count; trackedSeen++)
                    Add($"tracker: {tracked[trackedSeen].Key} {{{string.Join(", ", (tracked[trackedSeen].Value ?? new Dictionary<string, string>()).Select(p => p.Key + "=" + p.Value))}}}");
            var logged = Firebase.Analytics.FirebaseAnalytics.Events;
            lock (logged)
                for (; loggedSeen < logged.Count; loggedSeen++)
                    Add($"tracker: {logged[loggedSeen].Key} {logged[loggedSeen].Value?.ToString() ?? "{}"}");
            lock (events)
            {
                var text = string.Join("", events.Select(e => e + "\n"));
                events.Clear();
                return text;
            }
        }

        void Add(string e) { lock (events) events.Add(e); }

        /// <summary>Waits until the UI thread is idle and no HTTP request is under way for 300 ms (and until holds), at most maxMs.</summary>
        void Settle(int maxMs = 15000, Func<bool> until = null)
        {
            var watch = Stopwatch.StartNew();
            for (var quiet = 0; quiet < 3 && watch.ElapsedMilliseconds < maxMs;)
            {
                Thread.Sleep(100);
                quiet = AndroidHost.WaitIdle(0) && HttpWatch.Active == 0 && (until?.Invoke() ?? true) ? quiet + 1 : 0;
            }
        }

        // ---- the screen ------------------------------------------------------------------------

        /// <summary>The top activity, its fragments, views, Forms elements and menu; the dialogs; the notifications.</summary>
        static List<Item> Screen()
        {
            var items = new List<Item>();
            void Header(string line) => items.Add(new Item { Line = line });
            var activity = AndroidHost.TopActivity;
            if (activity == null)
                Header("no activity");
            else
            {
                Header($"activity {activity.GetType().Name}{ViewModelOf(activity)}");
                if (activity is FragmentActivity fa)
                    Fragments(fa.SupportFragmentManager, "  ", items);
                Views(activity.Window.DecorView, "", 1, null, items);
                var menu = AndroidHost.OptionsMenu(activity);
                if ((activity as AppCompatActivity)?.SupportActionBar != null)
                    items.Add(new Item { Path = "home", Line = "  menu home (toolbar button)", Target = Home });
                for (var i = 0; menu != null && i < menu.Size(); i++)
                {
                    var item = menu.GetItem(i);
                    var name = AndroidHost.ResourceName(item.ItemId);
                    items.Add(new Item { Path = name, Text = item.TitleFormatted?.ToString(), Line = $"  menu {name} \"{item.TitleFormatted}\"", Target = item });
                }
            }
            foreach (var dialog in AndroidHost.Dialogs)
            {
                Header("dialog " + dialog.GetType().Name);
                Views(dialog.Window.DecorView, "", 1, null, items);
            }
            foreach (var n in AndroidHost.Notifications)
                items.Add(new Item { Path = "notification#" + n.Key, Target = new NotificationRef { Id = n.Key },
                    Line = $"notification#{n.Key} \"{n.Value.Extras.GetString(Notification.ExtraTitle)}\" \"{n.Value.Extras.GetString(Notification.ExtraText)}\"" });
            // A name shown more than once (views of repeated layouts) is told apart by its count: name~2, name~3...
            foreach (var same in items.Where(i => i.Path != null).GroupBy(i => i.Path).Where(g => g.Count() > 1))
                foreach (var (item, n) in same.Skip(1).Select((item, n) => (item, n + 2)))
                {
                    item.Line = item.Line.Replace(" " + item.Path + " ", $" {item.Path}~{n} ");
                    item.Path += "~" + n;
                }
            return items;
        }

        static string ViewModelOf(object view) => view.GetType().GetProperties().FirstOrDefault(p => p.Name == "ViewModel")?.GetValue(view) is object vm ? $" ({vm.GetType().Name})" : "";

        static void Fragments(AndroidX.Fragment.App.FragmentManager manager, string indent, List<Item> items)
        {
            foreach (var f in manager.Fragments)
            {
                items.Add(new Item { Line = $"{indent}fragment {f.GetType().Name} in {AndroidHost.ResourceName(f.Id)}{ViewModelOf(f)}" });
                if (f is Xamarin.Forms.Platform.Android.FragmentContainer forms && f.IsVisible)
                    Elements(forms.Page, indent + "  ", new Dictionary<Forms.Element, string>(), items);
                Fragments(f.ChildFragmentManager, indent + "  ", items);
            }
        }

        /// <summary>A visible view: its path (id name; list rows as list#n, views in them as list#n/id), type, text and state.</summary>
        static void Views(View v, string prefix, int depth, string rowPath, List<Item> items)
        {
            if (v.Visibility != ViewStates.Visible)
                return;
            var name = v.Id != -1 ? AndroidHost.ResourceName(v.Id) : null;
            var path = rowPath ?? (name != null ? prefix + name : null);
            var text = (v as TextView)?.Text;
            var state = new List<string>();
            if (!v.Enabled)
                state.Add("disabled");
            if (v.IsFocused)
                state.Add("focused");
            if (v is CompoundButton c)
                state.Add(c.Checked ? "checked" : "unchecked");
            if (v is ProgressBar s)
                state.Add($"{s.Progress}/{s.Max}");
            if (v is EditText e && string.IsNullOrEmpty(e.Text) && e.Hint != null)
                state.Add($"hint \"{e.Hint}\"");
            if (v is ImageView image && AndroidHost.ImageSource(image) is string source)
                state.Add("image " + source);
            if (v is WebView web)
                state.Add("url " + web.Url);
            var shown = (path != null || !string.IsNullOrEmpty(text) || v is WebView) && v.Id != Android.Resource.Id.Content;
            if (shown)
                items.Add(new Item { Path = path, Text = text, Target = v,
                    Line = $"{new string(' ', depth * 2)}{path ?? "-"} {v.GetType().Name}{(text != null ? $" \"{text}\"" : "")}{(state.Count > 0 ? " [" + string.Join(", ", state) + "]" : "")}" });
            if (v is not ViewGroup group)
                return;
            var list = v is AdapterView || v is RecyclerView;
            for (var i = 0; i < group.ChildCount; i++)
            {
                if (v is DrawerLayout drawer && i > 0 && !drawer.IsDrawerOpen(AndroidX.Core.View.GravityCompat.Start))
                    break;
                var row = list ? $"{path ?? "list"}#{i}" : null;
                Views(group.GetChildAt(i), row != null ? row + "/" : rowPath != null ? rowPath + "/" : prefix, shown ? depth + 1 : depth, row, items);
            }
        }

        /// <summary>
        /// The elements of a Forms page: labels (and their tappable spans), entries, buttons and named tappable views or image
        /// buttons, by x:Name (inside a named XAML view: view/name), else by text; a CollectionView's rows as list#n.
        /// </summary>
        static void Elements(Forms.Element element, string indent, Dictionary<Forms.Element, string> names, List<Item> items)
        {
            if (element is Forms.VisualElement visual && !visual.IsVisible)
                return;
            var path = names.TryGetValue(element, out var name) ? name : element.StyleId;
            if (element is Forms.TemplatedView or Forms.Page)
                foreach (var pair in FieldNames(element))
                    names.TryAdd(pair.Key, path != null ? path + "/" + pair.Value : pair.Value);
            if (element is Forms.ItemsView)
                foreach (var (row, i) in ((Forms.IElementController)element).LogicalChildren.Select((row, i) => (row, i)))
                    names[row] = $"{path ?? "list"}#{i}";
            var text = element switch
            {
                Forms.Label l => l.Text ?? l.FormattedText?.ToString(),
                Forms.Button b => b.Text,
                Forms.InputView e => e.Text,
                _ => null,
            };
            var tappable = element is Forms.View view && view.GestureRecognizers.OfType<Forms.TapGestureRecognizer>().Any();
            if (element is Forms.Label or Forms.Button or Forms.InputView || (tappable || element is Forms.ImageButton || element.Parent is Forms.ItemsView) && path != null)
            {
                var state = (element as Forms.VisualElement)?.IsEnabled == false ? " [disabled]" : "";
                if (element is Forms.Entry entry && string.IsNullOrEmpty(entry.Text) && entry.Placeholder != null)
                    state += $" [placeholder \"{entry.Placeholder}\"]";
                items.Add(new Item { Path = path, Text = text, Target = element, Line = $"{indent}{path ?? "-"} {element.GetType().Name}{(text != null ? $" \"{text}\"" : "")}{state}" });
                indent += "  ";
                foreach (var span in (element as Forms.Label)?.FormattedText?.Spans.Where(span => span.GestureRecognizers.Count > 0 && !string.IsNullOrWhiteSpace(span.Text)) ?? Enumerable.Empty<Forms.Span>())
                    items.Add(new Item { Text = span.Text, Target = span, Line = $"{indent}- Span \"{span.Text}\"" });
            }
            foreach (var child in ((Forms.IElementController)element).LogicalChildren)
                Elements(child, indent, names, items);
        }

        /// <summary>x:Name: the fields that a XAML class keeps its named elements in.</summary>
        static Dictionary<Forms.Element, string> FieldNames(Forms.Element owner)
        {
            var names = new Dictionary<Forms.Element, string>();
            for (var type = owner.GetType(); type != null && type.Assembly != typeof(Forms.Element).Assembly; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Forms.Element).IsAssignableFrom(field.FieldType) && field.GetValue(owner) is Forms.Element e && e != owner)
                        names.TryAdd(e, field.Name);
            return names;
        }

        // ---- input -----------------------------------------------------------------------------

        /// <summary>By path (the last one shown wins: dialogs are on top), else by text.</summary>
        static object Find(string key) => AndroidHost.RunOnUiThread(() =>
        {
            var items = Screen().Where(i => i.Target != null).ToList();
            return (items.LastOrDefault(i => i.Path == key) ?? items.LastOrDefault(i => string.Equals(i.Text, key, StringComparison.OrdinalIgnoreCase)))?.Target
                ?? throw new InvalidOperationException($"nothing called \"{key}\" on the screen");
        });

        static void Tap(object target)
        {
            switch (target)
            {
                case View v:
                    // A view that takes no click passes the touch on to its parent, as on a phone.
                    for (var view = v; view != null && !AndroidHost.Tap(view); view = view.Parent as View) { }
                    break;
                case IMenuItem item: AndroidHost.SelectMenuItem(item.ItemId); break;
                case NotificationRef n: AndroidHost.TapNotification(n.Id); break;
                case Forms.Element element:
                    // As on a phone, the touch goes to the first element that takes it: a button, or a view with a tap gesture.
                    AndroidHost.RunOnUiThread(() =>
                    {
                        for (var e = element; e != null; e = e.Parent)
                            if (e is Forms.Button button)
                            {
                                button.SendClicked();
                                return;
                            }
                            else if (e is Forms.ImageButton imageButton)
                            {
                                imageButton.SendClicked();
                                return;
                            }
                            else if (e is Forms.IGestureRecognizers gestures && gestures.GestureRecognizers.OfType<Forms.TapGestureRecognizer>().ToList() is var taps && taps.Count > 0)
                            {
                                // A span's taps come from its label (span → formatted string → label).
                                var view = e as Forms.View ?? e.Parent?.Parent as Forms.View;
                                // Every tap recognizer here fires on a single tap, whatever its
                                // NumberOfTapsRequired, whereas Xamarin.Forms runs a recognizer
                                // that asks for two taps only on a double tap.
                                foreach (var g in taps)
                                {
                                    // The Tapped handlers below get EventArgs.Empty, whereas
                                    // Xamarin.Forms passes them a TappedEventArgs that carries the
                                    // CommandParameter, so a handler that reads its arguments as
                                    // TappedEventArgs gets null here.
                                    if (g.Command?.CanExecute(g.CommandParameter) == true)
                                        g.Command.Execute(g.CommandParameter);
                                    (typeof(Forms.TapGestureRecognizer).GetField("Tapped", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(g) as EventHandler)?.Invoke(view, EventArgs.Empty);
                                    g.TappedCallback?.Invoke(view, g.TappedCallbackParameter);
                                }
                                return;
                            }
                    });
                    break;
                default:
                    if (target == Home)
                        AndroidHost.SelectMenuItem(Android.Resource.Id.Home);
                    else
                        throw new InvalidOperationException("that can't be tapped");
                    break;
            }
        }

        static void TypeText(object target, string text)
        {
            // A Forms input view gets the whole text in one assignment that replaces what it held,
            // so TextChanged runs once with the final value, not once per keystroke as typing on a
            // phone gives.
            if (target is View v)
                AndroidHost.Type(v, text);
            else if (target is Forms.InputView input)
                AndroidHost.RunOnUiThread(() => input.Text = text);
            else
                throw new InvalidOperationException("that takes no text");
        }

        /// <summary>The keyboard's Done key.</summary>
        static void Done(object target)
        {
            if (target is TextView t)
                AndroidHost.EditorAction(t, Android.Views.InputMethods.ImeAction.Done);
            else if (target is Forms.Entry e)
                AndroidHost.RunOnUiThread(e.SendCompleted);
            else
                throw new InvalidOperationException("that has no keyboard");
        }

        /// <summary>Calls a JavaScript interface of a WebView on screen as its page would: args as in JavaScript, e.g. "ShowProduct", "{\"Id\":1}".</summary>
        static void Js(string name, string rest)
        {
            var parts = rest.Split(' ', 2);
            var target = AndroidHost.RunOnUiThread(() => Screen().Select(i => i.Target).OfType<WebView>()
                .Select(w => AndroidHost.JavascriptInterfaces(w).TryGetValue(name, out var o) ? o : null).LastOrDefault(o => o != null))
                ?? throw new InvalidOperationException($"no WebView on screen has the interface {name}");
            var method = target.GetType().GetMethods().FirstOrDefault(m => m.IsDefined(typeof(JavascriptInterfaceAttribute))
                && (m.GetCustomAttribute<ExportAttribute>()?.Name ?? m.Name) == parts[0]) ?? throw new InvalidOperationException($"{name} has no method {parts[0]}");
            // Missing arguments are passed as null and extra ones are dropped, whereas Android's
            // JavaScript bridge finds a method only by its name together with the exact argument
            // count and gives the page a JavaScript error otherwise.
            var args = JArray.Parse("[" + (parts.Length > 1 ? parts[1] : "") + "]");
            // The page's calls come on the WebView's JavaBridge thread, not the UI thread.
            method.Invoke(target, method.GetParameters().Select((p, i) => i < args.Count ? args[i].ToObject(p.ParameterType) : null).ToArray());
        }

        /// <summary>A push message as Firebase delivers it, on a worker thread: {"title": ..., "body": ..., "data": {...}}.</summary>
        void Push(JObject message)
        {
            var data = message["data"]?.ToObject<Dictionary<string, string>>();
            // Every message reaches OnMessageReceived, with its title and body, whereas on a phone
            // Firebase itself shows a message with a notification part in the system tray while
            // the app is in the background, and OnMessageReceived does not run for it then.
            Task.Run(() => Messaging().OnMessageReceived(new Firebase.Messaging.RemoteMessage(data, (string)message["title"], (string)message["body"]))).Wait();
        }

        /// <summary>The app's Firebase messaging service, created on first use.</summary>
        Firebase.Messaging.FirebaseMessagingService Messaging()
        {
            if (messaging == null)
            {
                var type = typeof(PelriRia.MobileApp.Android.MainApplication).Assembly.GetTypes().Single(t => t.IsSubclassOf(typeof(Firebase.Messaging.FirebaseMessagingService)));
                messaging = (Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(type);
                AndroidHost.RunOnUiThread(messaging.OnCreate);
            }
            return messaging;
        }

        /// <summary>Counts the HTTP requests under way in this process (the app's), through HttpClient's diagnostics.</summary>
        sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            static int active;
            static IDisposable subscription;

            public static int Active => Volatile.Read(ref active);

            public static void Start() => subscription ??= DiagnosticListener.AllListeners.Subscribe(new HttpWatch());

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                    Interlocked.Increment(ref active);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                    Interlocked.Decrement(ref active);
            }

            public void OnCompleted() { }

            public void OnError(Exception error) { }
        }
    }
}
