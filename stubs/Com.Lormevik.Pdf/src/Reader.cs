// Stand-in for the Lormevik PDF renderer's Com.Lormevik.Reader (Android binding): the library's global settings and reader callbacks.
using Android.Content;
using Android.Runtime;

namespace Com.Lormevik.Reader
{
    public static class Global
    {
        public static bool DebugMode { get; set; }

        /// <summary>Background colour of the reader views (ARGB); nothing is drawn here.</summary>
        public static int ReaderViewBgColor { get; set; }

        public static void Init(Context context)
        {
        }
    }

    public class LormevikPluginCallback : Java.Lang.Object
    {
        /// <summary>Callbacks of the library's own reader screen, which this app does not open.</summary>
        public interface IPDFReaderListener : IJavaObject
        {
        }
    }
}
