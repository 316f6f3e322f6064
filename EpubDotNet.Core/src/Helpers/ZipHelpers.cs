/*
 * Reads one entry from a DotNetZip archive by path, as bytes or as UTF-8 text, using the password
 * when one is given. Lookup first tries an exact path match and then falls back to matching only
 * the file name at the end of the entry name.
 */
using System;
using System.IO;
using Ionic.Zip;

namespace EpubDotNet.Core.Helpers
{
    public static class ZipHelpers
    {
        /// <summary>
        /// The entry name gets a leading slash before the ordinal comparison, so path must begin
        /// with '/', as fixPath produces, to match.
        /// </summary>
        private static Func<string, ZipEntry, bool> pathEquals = (path, zipEntry) => String.Equals((zipEntry.FileName.StartsWith("/") ? zipEntry.FileName : "/" + zipEntry.FileName), path);
        /// <summary>
        /// Compares only the file name of path against the end of the unescaped entry name, so
        /// "/x/ch1.xhtml" can match "OEBPS/Text/ch1.xhtml". When several folders hold that name,
        /// the first entry found wins.
        /// </summary>
        private static Func<string, ZipEntry, bool> filenameEquals = (path, zipEntry) => {
            var filename = Path.GetFileName(path);
            return Uri.UnescapeDataString(zipEntry.FileName.StartsWith("/") ? zipEntry.FileName : "/" + zipEntry.FileName).EndsWith(filename);
        };

        public static string getZipFileAsText(ZipFile zipFile, string path, string password)
        {
            var content = getZipFileAsByte(zipFile, path, password);

            var text = System.Text.Encoding.UTF8.GetString(content);

            return text;
        }

        public static byte[] getZipFileAsByte(ZipFile zipFile, string path, string password)
        {
            // The exact path match takes priority; the file-name fallback is tried only when it
            // finds nothing.
            var entry = (Helpers.findInZip(path, zipFile.Entries, pathEquals) ?? (Helpers.findInZip(path, zipFile.Entries, filenameEquals)));
            
            if (entry != null)
            {
                using (var ms = new MemoryStream())
                {
                    if (!string.IsNullOrEmpty(password))
                        entry.ExtractWithPassword(ms, password);
                    else
                        entry.Extract(ms);
                    return ms.ToArray();
                }
            }
            // When no entry matches, the result is an empty array, which getZipFileAsText turns
            // into an empty string.
            return new byte[0];
        }
    }
}
