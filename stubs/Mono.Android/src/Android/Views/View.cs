// Stand-in for Android.Views.View (Mono.Android): a view keeps its state, raises its events and finds views in its tree.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    public interface IViewParent : IJavaObject { }

    public class View : Java.Lang.Object
    {
        IOnClickListener clickListener;
        IOnLongClickListener longClickListener;
        int left, top, right, bottom;

        public View(Context context) { Context = context; }

        /// <summary>Reads android:id, visibility, enabled, contentDescription and tag of an inflated view.</summary>
        public View(Context context, IAttributeSet attrs) : this(context)
        {
            if (attrs is XmlAttributeSet a)
            {
                Id = a.IdValue("id") ?? Id;
                Visibility = a.Android("visibility") switch { "invisible" => ViewStates.Invisible, "gone" => ViewStates.Gone, _ => ViewStates.Visible };
                Enabled = a.Android("enabled") != "false";
                ContentDescription = a.Text("contentDescription");
                if (a.Text("tag") is string tag)
                    Tag = new Java.Lang.String(tag);
            }
        }

        /// <summary>
        /// Here defStyleAttr and defStyleRes are ignored. Android applies the style's attribute
        /// values to the view.
        /// </summary>
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }

        public Resources Resources => Resources.Shared;

        public int Id { get; set; } = -1;

        public IViewParent Parent { get; internal set; }

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Focusable { get; set; }

        public bool Clickable { get; set; }

        public bool SaveEnabled { get; set; } = true;

        public Java.Lang.Object Tag { get; set; }

        public string ContentDescription { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public Drawable Background { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        /// <summary>Set by Layout only: nothing measures views here.</summary>
        public int Width => right - left;

        public int Height => bottom - top;

        public bool IsAttachedToWindow { get; private set; }

        public bool IsFocused => Root is Window.Decor d && d.window.focus == this;

        /// <summary>Attached, and it and all its parents visible.</summary>
        public bool IsShown
        {
            get
            {
                for (var v = this; v != null; v = v.Parent as View)
                    if (v.Visibility != ViewStates.Visible)
                        return false;
                return IsAttachedToWindow;
            }
        }

        public IBinder WindowToken => IsAttachedToWindow ? (Root as Window.Decor)?.window.token : null;

        public View RootView => Root;

        View Root
        {
            get
            {
                var v = this;
                while (v.Parent is View p)
                    v = p;
                return v;
            }
        }

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;

        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

        public void SetOnClickListener(IOnClickListener l) => clickListener = l;

        public void SetOnLongClickListener(IOnLongClickListener l) => longClickListener = l;

        /// <summary>Raises Click and the click listener; false when there is none, or the view is disabled.</summary>
        public virtual bool PerformClick()
        {
            // In this stub a disabled view returns false and calls nothing. On Android,
            // PerformClick calls a set listener whatever the enabled state.
            if (!Enabled || (Click == null && clickListener == null))
                return false;
            Click?.Invoke(this, EventArgs.Empty);
            clickListener?.OnClick(this);
            return true;
        }

        public bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return (LongClick != null && args.Handled) | (longClickListener?.OnLongClick(this) ?? false);
        }

        public bool Post(Action action) => new Handler().Post(action);

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        /// <summary>
        /// This does nothing in this stub. Android keeps the layer type so it can be read back
        /// later.
        /// </summary>
        public void SetLayerType(LayerType layerType, Paint paint) { }

        public void SetWillNotDraw(bool willNotDraw) { }

        /// <summary>
        /// This is empty here, so no redraw follows. Android schedules a new draw of the view.
        /// </summary>
        public void Invalidate() { }

        /// <summary>
        /// This is empty here, so no measure or layout pass follows, unlike Android.
        /// </summary>
        public void RequestLayout() { }

        public void Layout(int l, int t, int r, int b)
        {
            var changed = SetFrame(l, t, r, b);
            OnLayout(changed, l, t, r, b);
        }

        protected virtual bool SetFrame(int l, int t, int r, int b)
        {
            var changed = l != left || t != top || r != right || b != bottom;
            (left, top, right, bottom) = (l, t, r, b);
            return changed;
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        /// <summary>
        /// Only OnDraw runs here. Android's Draw also paints the background, the children and the
        /// scroll bars.
        /// </summary>
        public virtual void Draw(Canvas canvas) => OnDraw(canvas);

        protected virtual void OnDraw(Canvas canvas) { }

        protected virtual void OnFinishInflate() { }

        internal void FinishInflate() => OnFinishInflate();

        protected virtual void OnAttachedToWindow() { }

        protected virtual void OnDetachedFromWindow() { }

        internal virtual void DispatchAttached(bool attached)
        {
            if (IsAttachedToWindow == attached)
                return;
            IsAttachedToWindow = attached;
            if (attached)
            {
                OnAttachedToWindow();
                ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
            }
            else
            {
                OnDetachedFromWindow();
                ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this));
            }
        }

        public bool RequestFocus()
        {
            // The view takes focus and true comes back whatever its Focusable, Enabled or
            // Visibility. Android refuses and returns false for a view that can't take focus.
            if (Root is Window.Decor d)
                d.window.focus = this;
            return true;
        }

        public void ClearFocus()
        {
            if (Root is Window.Decor d && d.window.focus == this)
                d.window.focus = null;
        }

        /// <summary>Animations end at once (on the UI thread), leaving the view as it is.</summary>
        public void StartAnimation(Animation animation) => Post(() => animation.End());

        public View FindViewById(int id) => id == -1 ? null : FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }

            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled) { Handled = handled; }

            public bool Handled { get; set; }
        }

        public class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView) { AttachedView = attachedView; }

            public View AttachedView { get; }
        }

        public class ViewDetachedFromWindowEventArgs : EventArgs
        {
            public ViewDetachedFromWindowEventArgs(View detachedView) { DetachedView = detachedView; }

            public View DetachedView { get; }
        }
    }
}
