/*
 * Reads and extracts entries of zip archives, optionally password-protected, with the Ionic.Zip
 * library. Each method opens the archive afresh with ZipFile.Read, sets the password before
 * touching entries and disposes the archive before returning, so no archive stays open between
 * calls. In-memory reads hand back a MemoryStream rewound to position 0 that the caller owns.
 * Extraction to disk goes through ExtractEntry, which resolves each entry's target path, refuses
 * any outside the output directory and otherwise overwrites existing files.
 */
using System;
using System.IO;
using System.Linq;
using PelriRia.MobileApp.Business.Services;
using Ionic.Zip;
using System.Collections.Generic;

namespace PelriRia.MobileApp
{
    public class ZipUnpackService : IZipUnpackService
    {
        /// <summary>
        /// Scans entries in order for an exact, case-sensitive FileName match, skipping directory
        /// entries; returns null when none matches and throws for a null or whitespace path.
        /// </summary>
        public MemoryStream GetCompressedFileContent(string zipFilePath, string path, string password = "")
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentNullException("path");
            using (var zip = ZipFile.Read(zipFilePath))
            {
                zip.Password = password;
                foreach (var zipArchiveEntry in zip)
                {
                    if (zipArchiveEntry.FileName == path && !zipArchiveEntry.IsDirectory)
                    {
                        var ms = new MemoryStream();
                        zipArchiveEntry.Extract(ms);
                        ms.Flush();
                        // Rewinds after extraction so the caller reads from the first byte.
                        ms.Position = 0;
                        return ms;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Extracts every entry in archive order; if one entry resolves outside the output
        /// directory, ExtractEntry throws and entries already written stay on disk.
        /// </summary>
        public void Unpack(string zipFile, string outputPath, string password = "")
        {
            using (var zip = ZipFile.Read(zipFile))
            {
                zip.Password = password;
                foreach (var zipArchiveEntry in zip)
                {
                    ExtractEntry(zipArchiveEntry, outputPath);
                }
            }
        }

        public IEnumerable<string> GetAllZipEntries(string zipFilePath, string password = "")
        {
            if (string.IsNullOrWhiteSpace(zipFilePath))
                throw new ArgumentNullException("zipFilePath");

            using (var zip = ZipFile.Read(zipFilePath))
            {
                zip.Password = password;
                // ToList builds the name list while the archive is still open, before the using
                // block disposes it.
                return zip.Entries?.Select(ze => ze.FileName).ToList();
            }
        }

        public MemoryStream GetZipEntryIntoMemoryStream(string zipFilePath, string zipEntry, string password = "")
        {
            MemoryStream ms = new MemoryStream();
            using (var zip = ZipFile.Read(zipFilePath))
            {
                zip.Password = password;
                // The entry is looked up by its name through the archive's indexer.
                var zipArchiveEntry = zip[zipEntry];
                zipArchiveEntry.Extract(ms);
            }
            ms.Position = 0;
            return ms;
        }

        public void UnpackZipEntry(string zipFile, string zipEntry, string outputPath, string password = "")
        {
            using (var zip = ZipFile.Read(zipFile))
            {
                zip.Password = password;
                var zipArchiveEntry = zip[zipEntry];
                ExtractEntry(zipArchiveEntry, outputPath);
            }
        }
        
        public void UnpackZipAllEntry(string zipFile, string outputPath, string password = "")
        {
            using (var zip = ZipFile.Read(zipFile))
            {
                zip.Password = password;
                foreach (var zipArchiveEntry in zip)
                {
                    ExtractEntry(zipArchiveEntry, outputPath);
                }
            }
        }

        private static void ExtractEntry(ZipEntry entry, string outputPath)
        {
            // An empty or null outputPath means the current directory; the trailing separator is
            // added so that, for example, "/data/out" does not pass as a prefix of "/data/out2/x".
            var baseDir = Path.GetFullPath(string.IsNullOrEmpty(outputPath) ? "." : outputPath);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                baseDir += Path.DirectorySeparatorChar;
            // Example: baseDir "/data/out/" with entry "../etc/x" resolves to "/data/etc/x", which
            // lacks the prefix and raises IOException before anything is written.
            var target = Path.GetFullPath(Path.Combine(baseDir, entry.FileName));
            if (!target.StartsWith(baseDir, StringComparison.Ordinal))
                throw new IOException("Zip entry is outside the target directory: " + entry.FileName);
            // Extraction goes to outputPath as given, not to the normalized baseDir, and replaces
            // any existing file without asking.
            entry.Extract(outputPath, ExtractExistingFileAction.OverwriteSilently);
        }
    }
}
