// Stand-in for Android.Content.Res (Mono.Android): the app's resources, configuration and theme.
using System;
using System.IO;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2,
        Square = 3,
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Shared = new Resources();

        internal Resources() { }

        /// <summary>A phone screen: 1080 x 1920 pixels at 480 dpi.</summary>
        public DisplayMetrics DisplayMetrics => new DisplayMetrics
        {
            WidthPixels = 1080, HeightPixels = 1920, Density = 3f, ScaledDensity = 3f,
            DensityDpi = DisplayMetricsDensity.Xxhigh, Xdpi = 480f, Ydpi = 480f,
        };

        public Configuration Configuration { get; } = new Configuration();

        public string GetString(int id) => ResourceTable.Value(id) ?? throw new NotFoundException($"String resource ID #0x{id:x}");

        public Color GetColor(int id) => Color.ParseColor(GetString(id));

        /// <summary>
        /// Any id gives a drawable, checked against no resource, unlike Android, which throws
        /// NotFoundException for an unknown id.
        /// </summary>
        public Drawable GetDrawable(int id) => new Drawable { ResourceId = id };

        /// <summary>
        /// A missing value gives 0, where Android throws NotFoundException; otherwise 16dp gives 16
        /// * 3 + 0.5, truncated to 48.
        /// </summary>
        public int GetDimensionPixelSize(int id)
        {
            var text = ResourceTable.Value(id);
            if (text == null)
                return 0;
            var number = float.Parse(text.TrimEnd('d', 'i', 'p', 's', 'x'), System.Globalization.CultureInfo.InvariantCulture);
            return text.EndsWith("px") ? (int)number : (int)(number * DisplayMetrics.Density + 0.5f);
        }

        /// <summary>0 when no resource of that type has the name.</summary>
        public int GetIdentifier(string name, string defType, string defPackage) => ResourceTable.Find(defType, name);

        public string GetResourceEntryName(int resid) => ResourceTable.Name(resid) ?? throw new NotFoundException($"Resource ID #0x{resid:x}");

        public class Theme : Java.Lang.Object
        {
            /// <summary>Theme attributes resolve to plain dp values here (e.g. the action bar is 56).</summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                outValue.Data = resid == Android.Resource.Attribute.ActionBarSize ? 56 : 0;
                return true;
            }
        }

        public class NotFoundException : Java.Lang.Throwable
        {
            public NotFoundException(string name) : base(name) { }
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;

        public Java.Util.Locale Locale => Java.Util.Locale.Default;

        public LocaleList Locales => new LocaleList(Java.Util.Locale.Default);
    }

    public class AssetManager : Java.Lang.Object
    {
        internal AssetManager() { }

        /// <summary>Reads an asset embedded by its part (Assets/PATH); FileNotFoundException when absent.</summary>
        public Stream Open(string fileName) => ResourceTable.Open(".Assets." + fileName.Replace('/', '.'))
            ?? throw new FileNotFoundException(fileName);
    }

    public class ColorStateList : Java.Lang.Object
    {
        internal ColorStateList(int color) { DefaultColor = color; }

        public int DefaultColor { get; }
    }

    public class TypedArray : Java.Lang.Object
    {
        public int GetColor(int index, int defValue) => defValue;

        public void Recycle() { }
    }
}
