// Stand-in for Android.OS (Mono.Android): build facts of the phone, public folders, binder tokens.
using System.IO;
using Android.App;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Honeycomb = 11,
        Kitkat = 19,
        Lollipop = 21,
        N = 24,
        O = 26,
        Q = 29,
    }

    public static class Build
    {
        public static string Hardware => "ranchu";
        public static string Manufacturer => "Google";
        public static string Model => "Android SDK built for x86_64";
        public static string Serial => "unknown";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
            public static string Release => "10";
        }
    }

    public static class Environment
    {
        public const string DirectoryDocuments = "Documents";

        /// <summary>Under the host's data folder: DATA/storage/TYPE.</summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => Content.Context.Folder(Path.Combine("storage", type));
    }

    public class LocaleList : Java.Lang.Object
    {
        readonly Java.Util.Locale[] locales;

        internal LocaleList(params Java.Util.Locale[] locales) { this.locales = locales; }

        public Java.Util.Locale Get(int index) => index < locales.Length ? locales[index] : null;
    }

    public interface IBinder : Runtime.IJavaObject { }

    internal sealed class Binder : Java.Lang.Object, IBinder { }
}
