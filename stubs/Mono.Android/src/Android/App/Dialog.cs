// Stand-in for Android.App dialogs and Android.Widget.Toast (Mono.Android): recorded by AndroidHost; dialog contents are views the host can tap.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        bool created;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }

        public Window Window => window ??= new Window(Context);
        Window window;

        public bool IsShowing { get; private set; }

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnStop() { }

        public void SetContentView(int layoutResID) => LayoutInflater.From(Context).Inflate(layoutResID, Window.Content, true);

        public void SetContentView(View view) => Window.Content.AddView(view);

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        internal void Create()
        {
            if (created)
                return;
            created = true;
            OnCreate(null);
        }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            Create();
            OnStart();
            IsShowing = true;
            Window.Attach();
            AndroidHost.Showing(this, true);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            AndroidHost.Showing(this, false);
            Window.Detach();
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    /// <summary>
    /// Its content is made on first show: a title TextView (Android.Resource.Id.Title), a message TextView
    /// (Message), one TextView per list item, the custom view, and Buttons Button1/2/3 (positive, negative,
    /// neutral). A tap on a button or item calls its handler; a button then dismisses the dialog.
    /// </summary>
    public class AlertDialog : Dialog
    {
        internal string title, message;
        internal string[] items;
        internal int checkedItem = -1;
        internal EventHandler<DialogClickEventArgs> itemHandler;
        internal View view;
        internal readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        readonly Dictionary<int, Button> buttonViews = new Dictionary<int, Button>();

        protected AlertDialog(Context context) : base(context) { }

        /// <summary>
        /// Only sets the field that is read when the content is first made, so after the first
        /// Create or Show the shown text stays as it was, unlike Android, which updates the message
        /// view of a dialog that is showing.
        /// </summary>
        public void SetMessage(string message) => this.message = message;

        public Button GetButton(int whichButton) => buttonViews.TryGetValue(whichButton, out var b) ? b : null;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var layout = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (title != null)
                layout.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = title });
            if (message != null)
                layout.AddView(new TextView(Context) { Id = Android.Resource.Id.Message, Text = message });
            for (var i = 0; items != null && i < items.Length; i++)
            {
                var which = i;
                var row = new CompoundButton(Context) { Text = items[i], Checked = i == checkedItem };
                row.Click += (s, e) =>
                {
                    checkedItem = which;
                    itemHandler?.Invoke(this, new DialogClickEventArgs(which));
                };
                layout.AddView(row);
            }
            if (view != null)
                layout.AddView(view);
            foreach (var (which, id) in new[] { (-1, Android.Resource.Id.Button1), (-2, Android.Resource.Id.Button2), (-3, Android.Resource.Id.Button3) })
            {
                if (!buttons.TryGetValue(which, out var b))
                    continue;
                var button = new Button(Context) { Id = id, Text = b.text };
                button.Click += (s, e) =>
                {
                    b.handler?.Invoke(this, new DialogClickEventArgs(which));
                    Dismiss();
                };
                buttonViews[which] = button;
                layout.AddView(button);
            }
            SetContentView(layout);
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context) { dialog = new AlertDialog(context); }

            public Builder SetTitle(string title) { dialog.title = title; return this; }

            public Builder SetMessage(string message) { dialog.message = message; return this; }

            public Builder SetView(View view) { dialog.view = view; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-1, text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-2, text, handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-3, text, handler);

            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.buttons[which] = (text, handler);
                return this;
            }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.items = items;
                dialog.checkedItem = checkedItem;
                dialog.itemHandler = handler;
                return this;
            }

            public AlertDialog Create()
            {
                dialog.Create();
                return dialog;
            }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1,
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        /// <summary>
        /// The style is ignored and the dialog looks like any AlertDialog, unlike Android, where
        /// Horizontal shows a progress bar in place of the spinner.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style) { }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        /// <summary>
        /// The context and duration are ignored and only the text is kept, where Android uses the
        /// duration to choose how long the toast stays on screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>Recorded in AndroidHost.Toasts.</summary>
        public void Show() => App.AndroidHost.Toast(text);
    }
}
