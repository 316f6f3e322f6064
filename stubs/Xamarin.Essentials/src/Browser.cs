// Stand-in for Xamarin.Essentials.Browser: records each address asked for, for the device to show.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Browser
    {
        public static List<Uri> Opened { get; } = new List<Uri>();

        public static Task OpenAsync(Uri uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        /// <summary>
        /// Launches nothing and only records the address; Xamarin.Essentials opens a browser.
        /// </summary>
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            lock (Opened)
                Opened.Add(uri);
            return Task.CompletedTask;
        }
    }
}
