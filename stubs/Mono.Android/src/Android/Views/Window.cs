// Stand-in for Android.Views.Window, the window manager and the display (Mono.Android).
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        Fullscreen = 0x400,
        Secure = 0x2000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
        ActionBarOverlay = 9,
    }

    [Flags]
    public enum SoftInput
    {
        AdjustNothing = 0x30,
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3,
    }

    public class Window : Java.Lang.Object
    {
        internal View focus;
        internal readonly OS.Binder token = new OS.Binder();
        readonly Decor decor;

        internal Window(Context context)
        {
            decor = new Decor(context, this);
            Content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            decor.AddView(Content);
        }

        /// <summary>The root of the window's views; its child Content (Android.Resource.Id.Content) holds SetContentView's views.</summary>
        public View DecorView => decor;

        internal ViewGroup Content { get; }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        /// <summary>
        /// This always returns true and records nothing. Android returns whether the feature is
        /// supported and throws once content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;

        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);

        public void SetStatusBarColor(Color color) { }

        internal void Attach() => decor.DispatchAttached(true);

        internal void Detach() => decor.DispatchAttached(false);

        internal sealed class Decor : FrameLayout
        {
            internal readonly Window window;

            public Decor(Context context, Window window) : base(context) { this.window = window; }
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }

        /// <summary>-1: the user's brightness.</summary>
        public float ScreenBrightness { get; set; } = -1f;

        public WindowManagerFlags Flags { get; set; }

        public int CopyFrom(WindowManagerLayoutParams o)
        {
            ScreenBrightness = o.ScreenBrightness;
            Flags = o.Flags;
            // Only these two fields are copied and 0 is returned. Android's CopyFrom copies every
            // set field and returns a mask of what changed.
            return 0;
        }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Display : Java.Lang.Object
    {
        internal Display() { }

        /// <summary>
        /// The value is fixed, so the display never rotates in this stub.
        /// </summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;

        public void GetSize(Point outSize)
        {
            var m = Content.Res.Resources.Shared.DisplayMetrics;
            outSize.X = m.WidthPixels;
            outSize.Y = m.HeightPixels;
        }

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            var m = Content.Res.Resources.Shared.DisplayMetrics;
            outMetrics.WidthPixels = m.WidthPixels;
            outMetrics.HeightPixels = m.HeightPixels;
            outMetrics.Density = m.Density;
            outMetrics.ScaledDensity = m.ScaledDensity;
            outMetrics.DensityDpi = m.DensityDpi;
            outMetrics.Xdpi = m.Xdpi;
            outMetrics.Ydpi = m.Ydpi;
        }
    }
}
