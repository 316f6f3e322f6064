// Stand-in for Android.App notifications and pending intents (Mono.Android): posted notifications are kept by AndroidHost.
using System;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5,
    }

    public class Notification : Java.Lang.Object
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";

        public Bundle Extras { get; } = new Bundle();

        public PendingIntent ContentIntent { get; set; }

        public PendingIntent DeleteIntent { get; set; }

        internal bool AutoCancel, Ongoing;

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();

            /// <summary>
            /// Both arguments are ignored, so the channel id is not kept on the notification as it
            /// is on Android.
            /// </summary>
            public Builder(Context context, string channelId) { }

            public Builder SetContentTitle(string title) { n.Extras.PutString(ExtraTitle, title); return this; }

            public Builder SetContentText(string text) { n.Extras.PutString(ExtraText, text); return this; }

            /// <summary>
            /// The icon is dropped and nothing is checked, unlike Android, which rejects posting a
            /// notification that has no valid small icon.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;

            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }

            public Builder SetOngoing(bool ongoing) { n.Ongoing = ongoing; return this; }

            public Notification Build() => n;
        }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        public int LightColor { get; set; }

        public void SetShowBadge(bool showBadge) { }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Shared = new NotificationManager();

        NotificationManager() { }

        /// <summary>
        /// The channel is not kept, so a notification is posted whatever its channel, while on
        /// Android 8 and later a notification on a channel that was never created is not shown.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) { }

        /// <summary>Shown in AndroidHost.Notifications; a notification with the same id is replaced.</summary>
        public void Notify(int id, Notification notification) => AndroidHost.Notify(id, notification);

        public void Cancel(int id) => AndroidHost.Cancel(id);
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x8000000,
        CancelCurrent = 0x10000000,
        NoCreate = 0x20000000,
        OneShot = 0x40000000,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        readonly Context context;
        readonly Intent intent;
        readonly Action<Context, Intent> send;

        PendingIntent(Context context, Intent intent, Action<Context, Intent> send)
        {
            this.context = context;
            this.intent = intent;
            this.send = send;
        }

        /// <summary>
        /// The request code and flags are ignored and each call wraps its own intent, unlike
        /// Android, where equal intents with the same request code share one pending intent that
        /// the flags update, cancel or only look up.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(context, intent, (c, i) => c.StartActivity(i));

        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(context, intent, (c, i) => c.StartService(i));

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(context, intent, Broadcast);

        /// <summary>Runs what the intent was made for, from the UI thread.</summary>
        public void Send() => new Handler().Post(() => send(context, intent));

        /// <summary>To the receiver the intent names, else to every [BroadcastReceiver] whose [IntentFilter] has its action.</summary>
        static void Broadcast(Context context, Intent intent)
        {
            var receivers = intent.Component != null ? new[] { intent.Component } : AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android"))
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                .ToArray();
            foreach (var type in receivers)
                ((BroadcastReceiver)AndroidHost.Create(type)).OnReceive(context, intent);
        }
    }

    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1,
        RedeliverIntent = 3,
    }

    /// <summary>Started by Context.StartService on the UI thread: created once (OnCreate), then OnStartCommand per start.</summary>
    public abstract class Service : Context
    {
        static readonly System.Collections.Generic.Dictionary<Type, Service> running = new System.Collections.Generic.Dictionary<Type, Service>();
        static int startIds;
        int foregroundId;

        public virtual void OnCreate() { }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnDestroy() { }

        internal static void Start(Context context, Intent intent) => new Handler().Post(() =>
        {
            Service service;
            lock (running)
                if (!running.TryGetValue(intent.Component, out service))
                    running[intent.Component] = service = (Service)AndroidHost.Create(intent.Component);
            if (!service.created)
            {
                service.created = true;
                service.OnCreate();
            }
            service.OnStartCommand(intent, 0, ++startIds);
        });
        bool created;

        public void StartForeground(int id, Notification notification)
        {
            foregroundId = id;
            NotificationManager.Shared.Notify(id, notification);
        }

        public void StopForeground(bool removeNotification)
        {
            if (removeNotification)
                NotificationManager.Shared.Cancel(foregroundId);
        }

        public void StopSelf() => new Handler().Post(() =>
        {
            lock (running)
                if (!running.Remove(GetType()))
                    return;
            OnDestroy();
        });
    }

    /// <summary>Handles its intents one after another on a worker thread, then stops itself.</summary>
    public abstract class IntentService : Service
    {
        System.Threading.Tasks.Task work = System.Threading.Tasks.Task.CompletedTask;
        int pending;

        public IntentService(string name) { }

        protected abstract void OnHandleIntent(Intent intent);

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            System.Threading.Interlocked.Increment(ref pending);
            work = work.ContinueWith(_ =>
            {
                try { OnHandleIntent(intent); }
                catch (Exception e) { AndroidHost.ReportUncaught(e); }
                if (System.Threading.Interlocked.Decrement(ref pending) == 0)
                    StopSelf();
            });
            return StartCommandResult.NotSticky;
        }

        public override IBinder OnBind(Intent intent) => null;
    }
}
