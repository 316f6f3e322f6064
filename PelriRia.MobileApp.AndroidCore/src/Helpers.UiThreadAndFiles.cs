using System.IO;
using Android.OS;
using Microsoft.FSharp.Core;

public static partial class Helpers
{
    /// <summary>
    /// Posts the action to the UI thread; like every SafeAction, its exceptions never leave the callback.
    /// </summary>
    public static void runOnUi(FSharpFunc<Unit, Unit> action)
    {
        new Handler(Looper.MainLooper).Post(new SafeAction(action).Invoke);
    }

    /// <summary>
    /// True only for a file that exists and holds at least one byte, so an empty file left by a failed
    /// download counts as missing.
    /// </summary>
    public static bool existsAndNotEmpty(string path)
    {
        return File.Exists(path) && new FileInfo(path).Length > 0;
    }
}
