// Stand-in for small Android namespaces of Mono.Android: Net, Util, Text, Provider, Telephony, Opengl, and the framework's Android.Resource ids.
using System;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Android
{
    /// <summary>The framework's resource ids (values of the real platform).</summary>
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int ActionBarSize = 16843499;
            public const int ColorPrimaryDark = 16843828;
            public const int ProgressBarStyleLarge = 16842874;
        }

        public sealed class Id
        {
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
            public const int Content = 16908290;
            public const int Home = 16908332;
            public const int Message = 16908299;
            public const int Title = 16908310;
        }
    }
}

namespace Android.Net
{
    /// <summary>A URI string with its parts read as Android reads them (no scheme: null Scheme).</summary>
    public class Uri : Java.Lang.Object
    {
        static readonly Regex parts = new Regex(@"^(?:([A-Za-z][A-Za-z0-9+.\-]*):)?(?://([^/?#]*))?([^?#]*)");
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public Uri NormalizeScheme() => Scheme == null ? this : new Uri(Scheme.ToLowerInvariant() + text.Substring(Scheme.Length));

        Group Part(int i) => parts.Match(text).Groups[i];

        public string Scheme => Part(1).Success ? Part(1).Value : null;

        public string Host
        {
            get
            {
                if (!Part(2).Success)
                    return null;
                var authority = Part(2).Value;
                authority = authority.Substring(authority.LastIndexOf('@') + 1);
                var colon = authority.LastIndexOf(':');
                return colon > authority.LastIndexOf(']') ? authority.Substring(0, colon) : authority;
            }
        }

        public string Path => Part(3).Value;

        public override string ToString() => text;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager() { }

        /// <summary>Wi-Fi while the device is online, none offline.</summary>
        public NetworkInfo ActiveNetworkInfo => AndroidHost.Online ? new NetworkInfo() : null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo() { }

        public bool IsConnected => true;

        public bool IsConnectedOrConnecting => true;

        public string TypeName => "WIFI";
    }
}

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        string GetAttributeValue(string namespaceURI, string name);

        int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue);
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    public enum DisplayMetricsDensity
    {
        Medium = 160,
        Xxhigh = 480,
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public DisplayMetricsDensity DensityDpi { get; set; }
        public int HeightPixels { get; set; }
        public int WidthPixels { get; set; }
        public float ScaledDensity { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }
    }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }

        /// <summary>Data holds a plain dp value here (see Resources.Theme).</summary>
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => (int)(data * metrics.Density + 0.5f);
    }

    /// <summary>Writes to AndroidHost.Log (logcat).</summary>
    public static class Log
    {
        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Error(string tag, string msg) => Write("E", tag, msg);

        static int Write(string level, string tag, string msg)
        {
            AndroidHost.Log.WriteLine(level + "/" + tag + ": " + msg);
            return msg?.Length ?? 0;
        }
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence { }

    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 0x21,
    }

    public static class Html
    {
        /// <summary>The text of the HTML, tags removed and entities decoded.</summary>
        public static ISpanned FromHtml(string source) => new SpannableStringBuilder().Append(System.Net.WebUtility.HtmlDecode(
            Regex.Replace(Regex.Replace(source ?? "", @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")));
    }

    public class SpannableStringBuilder : Java.Lang.Object, ISpanned
    {
        readonly StringBuilder text = new StringBuilder();

        public SpannableStringBuilder Append(string value)
        {
            text.Append(value);
            return this;
        }

        public int Length() => text.Length;

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }

        public override string ToString() => text.ToString();
    }
}

namespace Android.Text.Style
{
    public class ImageSpan : Java.Lang.Object
    {
        public ImageSpan(Context context, int resourceId) { }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>AndroidId is the host's device id.</summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? AndroidHost.DeviceId : null;
        }

        public static class System
        {
            /// <summary>Screen brightness is at its middle, 128 of 255.</summary>
            public static int GetInt(ContentResolver cr, string name) => name == "screen_brightness" ? 128 : 0;
        }
    }
}

namespace Android.Telephony
{
    public enum PhoneType
    {
        None = 0,
        Gsm = 1,
    }

    public class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager() { }

        /// <summary>A phone (a tablet would say None).</summary>
        public PhoneType PhoneType => PhoneType.Gsm;
    }
}

namespace Android.Opengl
{
    public class GLSurfaceView : Views.SurfaceView
    {
        protected GLSurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Views
{
    public class SurfaceView : View
    {
        protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
