using System;

namespace PelriRia.MobileApp.Android.Utilities
{
    public static class UrlHelper
    {
        /// <summary>
        /// Appends a path to a base address with one slash between them, keeping the base's own path
        /// ("http://host/a" + "b.png" gives "http://host/a/b.png"); a null or empty path gives the
        /// base itself.
        /// </summary>
        public static Uri Combine(Uri baseUri, string path)
        {
            if (string.IsNullOrEmpty(path))
                return baseUri;

            return new Uri(baseUri.AbsoluteUri.TrimEnd('/') + "/" + path.TrimStart('/'));
        }
    }
}
