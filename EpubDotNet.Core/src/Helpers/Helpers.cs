/*
 * Static utilities for joining paths, finding zip entries, deserializing JSON, looking up mime
 * types by extension and comparing links. The two path joiners share one rule: a leading slash on
 * the second part is dropped before combining. op_DivideGreater also rejects results that resolve
 * outside the base directory. op_DivideGreaterGreater instead returns a forward-slash path.
 * findNearestValue measures distance with diff.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Newtonsoft.Json;

namespace EpubDotNet.Core.Helpers
{
    public static class Helpers
    {
        /// <summary>
        /// Keys are extensions without the dot. The default comparer is case-sensitive, so "JPG"
        /// finds no type in getMimeType.
        /// </summary>
        static IDictionary<string, string> mimeTypes =
            new Dictionary<string, string>
            {
                {"txt", "text/plain"},
                {"text", "text/plain"},
                {"htm", "text/html"},
                {"html", "text/html"},
                {"js", "application/javascript"},
                {"p_txt", "elnofen/text/plain"},
                {"p_pdf", "elnofen/application/pdf"},
                {"mp3", "audio/mpeg"},
                {"jpg", "image/jpeg"},
                {"tif", "image/tiff"},
                {"gif", "image/gif"},
                {"png", "image/png"},
                {"xhtml", "application/xhtml+xml"},
                {"xml", "application/xhtml+xml"},
                {"svg", "image/svg+xml"},
                {"css", "text/css"}
            };

        /// <summary>
        /// Orders by the absolute distance between Item2 and target and takes the first. For values
        /// (a,3),(b,10) and target 8 the distances are 5 and 2, so (b,10) wins. Ties keep input
        /// order because OrderBy is stable. Empty input gives null.
        /// </summary>
        public static Tuple<t, int> findNearestValue<t>(IEnumerable<Tuple<t, int>> values, int target)
        {
            return values.OrderBy(tuple => diff(tuple.Item2, target)).FirstOrDefault();
        }

        public static string op_DivideGreater(string p1, string p2)
        {
            // A second part of exactly "/" is kept as is, so Path.Combine yields the rooted "/".
            // Any other leading slash is stripped so p2 stays under p1. For example,
            // ("books","/OEBPS/a.html") combines to books/OEBPS/a.html.
            var combinedPath = !p2.StartsWith("/") || p2.Equals("/") ? Path.Combine(p1, p2) : Path.Combine(p1, p2.Substring(1));
            
            // Ensures combined path does not start at root and go up, remediates Zip Slip or Directory Traversal
            var normalized = Path.GetFullPath(combinedPath);

            // Trailing separators are trimmed and exactly one is added back in the check, so a
            // sibling such as /data/books2 does not pass for the base /data/books.
            var basePath = Path.GetFullPath(p1).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // On success the combined path is returned as built, not the normalized full path.
            if (normalized == basePath || normalized.StartsWith(basePath + Path.DirectorySeparatorChar)) return combinedPath;

            // An empty string marks a path that resolves outside p1, e.g. p1 "root" with p2
            // "../x".
            return "";
        }

        public static string op_DivideGreaterGreater(string p1, string p2)
        {
            // Uses the same slash rule as op_DivideGreater but has no containment check.
            // Backslashes become forward slashes, so ("OEBPS","Text/ch1.xhtml") gives
            // OEBPS/Text/ch1.xhtml on any platform.
            var combinedPath = !p2.StartsWith("/") || string.Equals(p2, "/") ? Path.Combine(p1, p2) : Path.Combine(p1, p2.Substring(1));
            var unixPath = combinedPath.Replace("\\", "/");

            return unixPath;
        }

        /// <summary>
        /// Returns the first entry the filter accepts, or null when none does. The filter receives
        /// path first and the entry second.
        /// </summary>
        public static ZipEntry findInZip(string path, ICollection<ZipEntry> zip, Func<string, ZipEntry, bool> filter)
        {
            return zip.FirstOrDefault(zipEntry =>
            {
                return filter(path, zipEntry);
            });
        }

        public static t fromJson<t>(string json)
        {
            return JsonConvert.DeserializeObject<t>(json);
        }

        /// <summary>
        /// Absolute difference of two ints, e.g. diff(3, 8) gives 5.
        /// </summary>
        public static int diff(int a, int b)
        {
            if (a > b)
            {
                return a - b;
            }
            return b - a;
        }

        /// <summary>
        /// Takes the extension after the last dot, removes the dot and looks it up. An unknown
        /// extension, or a path with no extension, gives null.
        /// </summary>
        public static string getMimeType(string path)
        {
            var extension = Path.GetExtension(path).Replace(".", "");
            if (mimeTypes.ContainsKey(extension))
                return mimeTypes[extension];
            else
                return null;
        }

        /// <summary>
        /// Ensures a leading slash, so "OEBPS/a.html" becomes "/OEBPS/a.html".
        /// </summary>
        public static string fixPath(string p)
        {
            if (p.StartsWith("/"))
            {
                return p;
            }
            else
            {
                return "/" + p;
            }
        }

        /// <summary>
        /// Cuts off everything from the first '#', so "ch1.xhtml#sec2" gives "ch1.xhtml".
        /// </summary>
        public static string cleanLink(string link)
        {
            if (link.Contains("#"))
            {
                var i = link.IndexOf("#");
                var newLink = link.Substring(0, i);
                return newLink;
            }
            else
            {
                return link;
            }
        }

        /// <summary>
        /// Treats two links as matching when, with fragments removed, either one ends with the
        /// other. For example, "OEBPS/ch1.xhtml#a" and "ch1.xhtml" match.
        /// </summary>
        public static bool compareLinks(string link1, string link2)
        {
            var cl1 = cleanLink(link1);
            var cl2 = cleanLink(link2);
            if (cl1.EndsWith(cl2))
            {
                return true;
            }

            return cl2.EndsWith(cl1);
        }

        /// <summary>
        /// Returns the value of the first pair whose key equals key. With no match, FirstOrDefault
        /// yields a default pair whose Value is null.
        /// </summary>
        public static string getVal(string key, IEnumerable<KeyValuePair<string, string>> nvc)
        {
            return nvc.Where(kv => kv.Key == key).FirstOrDefault().Value;
        }

        /// <summary>
        /// Pairs each key with nvc[key], which joins multiple values for one key with commas. The
        /// query is lazy and reads the collection when enumerated.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> flatten(NameValueCollection nvc)
        {
            return (from key in nvc.AllKeys select new KeyValuePair<string, string>(key, nvc[key]));
        }

    }
}
