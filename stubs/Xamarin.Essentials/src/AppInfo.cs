// Stand-in for Xamarin.Essentials.AppInfo and VersionTracking: the app's version, which the device host may set.
namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string VersionString { get; set; } = "1.0";
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => AppInfo.VersionString;

        // The app only asks for tracking to start; nothing here reads a version history.
        public static void Track()
        {
        }
    }
}
