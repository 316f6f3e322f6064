/*
 * Computes and creates the app's on-disk folder layout, rooted at a v3 folder inside the Personal
 * special folder. Each main folder is built lazily on first read. The data folder comes first, and
 * the book, home image and download folders are created inside it through EnsurePath, so reading
 * any of them sets up the data folder. Setting up the data folder also runs a cleanup that deletes
 * older data: two package-named folders under the public Documents directory, plus the older
 * subfolders and loose files directly in the Personal folder. The other methods derive per-user,
 * per-product and per-URL paths from these roots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class StorageDirectories : IStorageDirectories
    {
        private const string currentAppDataFolderName = "v3";
        private const string bookInstallDirectoryName = "Books";
        private const string extractDirectoryName = "extracts";
        private const string homeImagesFolderName = "Home";
        private const string downloadsDirectoryName = "pfiles";
        private const string userPrefix = "user_";

        /// <summary>
        /// Each Lazy runs its loader once per instance and caches the path; in the default Lazy
        /// mode, concurrent first reads still run the loader only once.
        /// </summary>
        private readonly Lazy<string> appDataFolder;
        private readonly Lazy<string> bookInstallDirectory;
        private readonly Lazy<string> homeImagesFolder;
        private readonly Lazy<string> downloadsDirectory;

        public string AppDataFolder
        {
            get
            {
                return appDataFolder.Value;
            }
        }

        public string BookInstallDirectory
        {
            get
            {
                return bookInstallDirectory.Value;
            }
        }

        public string HomeImagesFolder
        {
            get
            {
                return homeImagesFolder.Value;
            }
        }

        public string DownloadsDirectory
        {
            get
            {
                return downloadsDirectory.Value;
            }
        }

        public StorageDirectories()
        {
            appDataFolder = new Lazy<string>(LoadAppDataFolder);
            bookInstallDirectory = new Lazy<string>(LoadBookInstallDirectory);
            homeImagesFolder = new Lazy<string>(LoadHomeImagesFolder);
            downloadsDirectory = new Lazy<string>(LoadDownloadsDirectory);
        }

        public string GetBookInstallDirectory(int userId)
        {
            // Per-user book folders get the prefix, e.g. user 42 gets Books/user_42, which is
            // created on demand.
            var directoryPath = Path.Combine(bookInstallDirectory.Value, userPrefix + userId);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            return directoryPath;
        }

        public string GetHomeImageStoragePath(string url)
        {
            // The file name is the MD5 hash of the url's UTF-8 bytes, written as 32 uppercase hex
            // digits once BitConverter's dashes are removed. The file itself is not created here.
            var directoryPath = homeImagesFolder.Value;
            // The file name is a hash of the whole url, so each distinct url has its own path.
            return Path.Combine(directoryPath, BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(url))).Replace("-", ""));
        }

        public List<int> GetResidualUserIds()
        {
            try
            {
                // Returns an empty list unless both folders exist. Reading these properties
                // creates them, but the paths are cached, so a folder removed afterwards is not
                // recreated.
                if (!Directory.Exists(DownloadsDirectory) || !Directory.Exists(BookInstallDirectory))
                    return new List<int>();

                //Directories containing User Id's
                var directories = Directory.EnumerateDirectories(DownloadsDirectory).Where(p => p.Contains(userPrefix))
                    .Concat(Directory.EnumerateDirectories(BookInstallDirectory).Where(p => p.Contains(userPrefix)))
                    .Select(p =>
                    {
                        var userId = 0;
                        // Strips the prefix by length from the folder's own name, e.g. user_42
                        // gives 42. Names that fail to parse leave 0 and are filtered out.
                        var userIdPart = Path.GetFileName(p).Substring(userPrefix.Length);
                        int.TryParse(userIdPart, out userId);
                        return userId;
                    })
                    .Where(u => u > 0)
                    .Distinct()
                    .ToList();
                // A user with folders in both places is listed once because of Distinct.
                return directories;
            }
            catch (Exception ex)
            {
                // Any error while scanning is reported and gives an empty list.
                ErrorReportingUtility.Report(ex);
                return new List<int>();
            }
        }

        public string GetExtractInstallDirectory()
        {
            // Extracts live inside the shared book folder, not in a per-user one.
            var directoryPath = Path.Combine(bookInstallDirectory.Value, extractDirectoryName);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            return directoryPath;
        }

        public string GetProductImagePath(int productId)
        {
            // Only builds the path, e.g. product 7 gives pimg/7 under the data folder; no folder
            // is created.
            return Path.Combine(AppDataFolder, "pimg", productId.ToString());
        }

        public string GetImagePath(string url)
        {
            // Only the last segment of the url is kept, so two urls ending in the same file name
            // map to the same path.
            return Path.Combine(AppDataFolder, Path.GetFileName(url));
        }

        private string LoadAppDataFolder()
        {
            try
            {
                var directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), currentAppDataFolderName);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                // The cleanup runs after the folder exists and before any path is handed out, and
                // only during this first lazy load.
                MigrateObsoleteDataFolder();

                return directoryPath;
            }
            catch (Exception ex)
            {
                // Errors are reported and rethrown, so reading AppDataFolder, or any folder built
                // on it, fails.
                ErrorReportingUtility.Report(ex);
                throw;
            }
        }

        private string LoadBookInstallDirectory()
        {
            return EnsurePath(bookInstallDirectoryName);
        }

        private string LoadHomeImagesFolder()
        {
            return EnsurePath(homeImagesFolderName);
        }

        private string LoadDownloadsDirectory()
        {
            return EnsurePath(downloadsDirectoryName);
        }

        private string EnsurePath(string dir)
        {
            // Going through AppDataFolder ensures the root folder and the cleanup are done before
            // any subfolder is created.
            var directoryPath = Path.Combine(AppDataFolder, dir);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            return directoryPath;
        }

        private void MigrateObsoleteDataFolder()
        {
            // The package-named public folders are removed first, then the older layout in the
            // Personal folder.
            DeleteObsoleteAppDataFromV1();
            DeleteAllAppDataFromV2();
        }

        private void DeleteAllAppDataFromV2()
        {
            // The older layout lived directly in the Personal folder, the same parent that now
            // holds v3.
            var obsoleteAppDataFolderFromV2 = GetObsoleteAppDataFolderFromV2();

            if (Directory.Exists(Path.Combine(obsoleteAppDataFolderFromV2, homeImagesFolderName)))
            {
                Directory.Delete(Path.Combine(obsoleteAppDataFolderFromV2, homeImagesFolderName), true);
            }

            if (Directory.Exists(Path.Combine(obsoleteAppDataFolderFromV2, bookInstallDirectoryName)))
            {
                Directory.Delete(Path.Combine(obsoleteAppDataFolderFromV2, bookInstallDirectoryName), true);
            }

            if (Directory.Exists(Path.Combine(obsoleteAppDataFolderFromV2, downloadsDirectoryName)))
            {
                Directory.Delete(Path.Combine(obsoleteAppDataFolderFromV2, downloadsDirectoryName), true);
            }

            // Deletes every loose file directly in the Personal folder; subfolders, including v3,
            // are left alone by this step.
            Directory.EnumerateFiles(Path.Combine(obsoleteAppDataFolderFromV2)).ToList().ForEach(p => File.Delete(p));
        }

        private static string GetObsoleteAppDataFolderFromV2()
        {
            var homePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return homePath;
        }

        private void DeleteObsoleteAppDataFromV1()
        {
            RemoveHackableFolder("pelriria");
            RemoveHackableFolder("oblaza.elivre");
        }

        private static void RemoveHackableFolder(string packageName)
        {
            try
            {
                // Targets a package-named folder in the public Documents directory. Any failure is
                // ignored so the data folder load carries on.
                var externalFilePath = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments).AbsolutePath, packageName);
                if (Directory.Exists(externalFilePath))
                {
                    Directory.Delete(externalFilePath, true);
                }
            }
            catch
            {
                /* silence */
            }
        }
    }
}
