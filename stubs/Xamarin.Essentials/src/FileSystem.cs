// Stand-in for Xamarin.Essentials.FileSystem: the app's data folder, which the device host sets.
using System;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        // On Android this is the app's files folder, the same one Environment.SpecialFolder.Personal gives.
        public static string AppDataDirectory { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    }
}
