// Stand-in for Android.Content.Context (Mono.Android): folders under the host's data folder, system services, starting components.
using System;
using System.IO;
using Android.App;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string WindowService = "window";

        static readonly AssetManager assets = new AssetManager();
        static readonly ContentResolver contentResolver = new ContentResolver();
        static readonly Resources.Theme theme = new Resources.Theme();

        /// <summary>Library ids get their values before any app code can read them.</summary>
        static Context() => ResourceIdManager.UpdateIdValues();

        public Context() { }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Resources Resources => Resources.Shared;

        public AssetManager Assets => assets;

        public ContentResolver ContentResolver => contentResolver;

        public Resources.Theme Theme => theme;

        public string PackageName => AndroidHost.PackageName;

        public Context ApplicationContext => Application.Context;

        public Java.IO.File FilesDir => Folder("files");

        public Java.IO.File CacheDir => Folder("cache");

        public Java.IO.File GetExternalFilesDir(string type) => Folder(type == null ? "external/files" : "external/files/" + type);

        internal static Java.IO.File Folder(string relative)
        {
            var path = Path.Combine(AndroidHost.DataFolder, relative);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// Both arguments are ignored and the array holds nothing, so its getters return their
        /// defaults, where Android reads the styled values.
        /// </summary>
        public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray();

        public Java.Lang.Object GetSystemService(string name) => name switch
        {
            ConnectivityService => new Net.ConnectivityManager(),
            InputMethodService => new Views.InputMethods.InputMethodManager(),
            NotificationService => NotificationManager.Shared,
            TelephonyService => new Telephony.TelephonyManager(),
            WindowService => new Views.WindowManager(),
            ActivityService => new ActivityManager(),
            _ => null,
        };

        /// <summary>Starts the activity class the intent names; any other intent is recorded as handed to another app.</summary>
        public virtual void StartActivity(Intent intent) => AndroidHost.Start(intent);

        public void StartService(Intent intent) => Service.Start(this, intent);

        /// <summary>
        /// Runs as StartService does, with no check that the service calls StartForeground in time,
        /// as Android requires.
        /// </summary>
        public void StartForegroundService(Intent intent) => Service.Start(this, intent);
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver() { }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public enum DialogButtonType
    {
        Neutral = -3,
        Negative = -2,
        Positive = -1,
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        public int Which { get; }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();

        void Dismiss();
    }
}
