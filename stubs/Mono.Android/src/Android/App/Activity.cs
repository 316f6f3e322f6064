// Stand-in for Android.App.Activity and Application (Mono.Android): lifecycle run by AndroidHost on the UI thread, content from layout XML.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public class Activity : Context
    {
        internal enum State { None, Created, Started, Resumed, Paused, Stopped, Destroyed }

        internal State state;
        internal IMenu optionsMenu;
        internal (Activity caller, int requestCode) resultTo;
        internal Result resultCode;
        internal Intent resultData;
        Window window;

        public Activity() { }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }

        public Window Window => window ??= new Window(this);

        public IWindowManager WindowManager => new WindowManager();

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public MenuInflater MenuInflater => new MenuInflater();

        public View CurrentFocus => Window.focus;

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed => state == State.Destroyed;

        /// <summary>
        /// Setting it only stores the value and nothing rotates, unlike Android, which applies the
        /// requested orientation.
        /// </summary>
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnRestart() { }

        protected virtual void OnResume() { }

        protected virtual void OnPause() { }

        protected virtual void OnStop() { }

        protected virtual void OnDestroy() { }

        protected virtual void OnNewIntent(Intent intent) { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnConfigurationChanged(Configuration newConfig) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        public virtual void OnAttachedToWindow() { }

        public virtual void OnDetachedFromWindow() { }

        /// <summary>Back released ends in OnBackPressed, as the phone's back key does.</summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            // Only a released back key does anything here, and every event counts as handled;
            // Android's Activity first passes keys to the window's focused views and
            // OnKeyDown/OnKeyUp.
            if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up)
                OnBackPressed();
            return true;
        }

        public virtual void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            AndroidHost.Finish(this);
        }

        public void FinishAffinity()
        {
            // Every live activity is finished here, whatever its affinity.
            foreach (var activity in AndroidHost.Activities)
                activity.Finish();
        }

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        /// <summary>Given to the activity that started this one for a result (OnActivityResult) when this one finishes.</summary>
        public void SetResult(Result resultCode, Intent data)
        {
            this.resultCode = resultCode;
            resultData = data;
        }

        public void StartActivityForResult(Intent intent, int requestCode) => AndroidHost.Start(intent, this, requestCode);

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                new Handler().Post(action);
        }

        public virtual void SetContentView(int layoutResID)
        {
            Window.Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Window.Content, true);
        }

        public virtual void SetContentView(View view)
        {
            Window.Content.RemoveAllViews();
            Window.Content.AddView(view);
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void InvalidateOptionsMenu() => new Handler().Post(() =>
        {
            var menu = new Menu();
            optionsMenu = OnCreateOptionsMenu(menu) ? menu : null;
        });

        // Lifecycle steps run by AndroidHost; fragments follow on the way up and lead on the way down.
        internal void PerformCreate()
        {
            state = State.Created;
            // The saved state is always null in this stub; Android passes a Bundle when an
            // activity is recreated.
            OnCreate(null);
            DispatchFragments(2);
        }

        internal void PerformStart()
        {
            if (state == State.Stopped)
                OnRestart();
            state = State.Started;
            OnStart();
            DispatchFragments(3);
        }

        internal void PerformResume()
        {
            state = State.Resumed;
            OnResume();
            DispatchFragments(4);
            if (!Window.DecorView.IsAttachedToWindow)
            {
                Window.Attach();
                OnAttachedToWindow();
                InvalidateOptionsMenu();
            }
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal void PerformPause()
        {
            DispatchFragments(3);
            state = State.Paused;
            OnPause();
        }

        internal void PerformStop()
        {
            DispatchFragments(2);
            state = State.Stopped;
            OnStop();
        }

        internal void PerformDestroy()
        {
            DispatchFragments(0);
            state = State.Destroyed;
            OnDestroy();
            if (Window.DecorView.IsAttachedToWindow)
            {
                Window.Detach();
                OnDetachedFromWindow();
            }
        }

        /// <summary>Moves this activity's fragments to a state: 0 gone, 2 view made, 3 started, 4 resumed.</summary>
        internal virtual void DispatchFragments(int fragmentState) { }
    }

    public class Application : Context
    {
        static Context current;

        public Application() { }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The application the host created, else a plain one.</summary>
        public static Context Context
        {
            get => current ??= new Application();
            internal set => current = value;
        }

        public virtual void OnCreate() { }
    }

    public class ActivityManager : Java.Lang.Object
    {
        /// <summary>
        /// Always reports 4 GiB and sets no other field, unlike Android, which reports the device's
        /// real memory.
        /// </summary>
        public void GetMemoryInfo(MemoryInfo outInfo) => outInfo.TotalMem = 4L << 30;

        public class MemoryInfo : Java.Lang.Object
        {
            public long TotalMem { get; set; }
        }
    }
}
