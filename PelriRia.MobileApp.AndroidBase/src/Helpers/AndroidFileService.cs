/*
 * Implements the shared file-service interface with System.IO calls on the device file system.
 * Most members pass straight through to File, Directory or Path. GetDataPath resolves the app's
 * personal folder, and GetImageCacheFolder builds an "imgcache" folder under it, creating the
 * folder on first use. Errors from the wrapped calls reach the caller unchanged; GetDataPath also
 * reports its exception before rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.AndroidBase.Helpers
{
    public class AndroidFileService : IFileService
    {
        public static string PackageName = "pelriria";

        public byte[] ReadAllBytes(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }

        public string GetDirectoryFromFilePath(string filePath)
        {
            return Path.GetDirectoryName(filePath);
        }

        /// <summary>
        /// Returns bare file names without their directory that match "*.&lt;fileType&gt;". For
        /// example, fileType "pdf" becomes the pattern "*.pdf".
        /// </summary>
        public System.Collections.IEnumerable GetFilesNameInDirectory(string directory, string fileType)
        {
            return Directory.GetFiles(directory, "*." + fileType).Select(Path.GetFileName).ToArray();
        }

        /// <summary>
        /// Unlike GetFilesNameInDirectory, this returns full paths as Directory.GetFiles gives
        /// them.
        /// </summary>
        public List<string> GetFilesInDirectory(string directory, string fileType)
        {
            return Directory.GetFiles(directory, "*." + fileType).ToList();
        }

        public void CreateDirectory(string dataPath)
        {
            Directory.CreateDirectory(dataPath);
        }

        public bool DirectoryExists(string dataPath)
        {
            return Directory.Exists(dataPath);
        }


        /// <summary>
        /// The folder is created if it is missing, so callers can write to the returned path
        /// directly.
        /// </summary>
        public string GetImageCacheFolder()
        {
            var directoryPath = Path.Combine(GetDataPath(), "imgcache");
            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);
            return directoryPath;
        }

        public string GetDataPath()
        {
            try
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            catch (Exception ex)
            {
                ErrorReportingUtility.Report(ex);
                // A bare throw keeps the original stack trace after the report.
                throw;
            }            
        }

        public void DeleteDirectory(string path)
        {
            // The delete is recursive, so the folder and everything inside it are removed.
            Directory.Delete(path,true);
        }

        public bool FileExists(string fileName)
        {
            return new FileInfo(fileName).Exists;
        }

        public void WriteAllBytes(string fileName, byte[] data)
        {
            File.WriteAllBytes(fileName, data);
        }

        public void WriteStream(string fileName, Stream stream)
        {
            // FileMode.Create truncates an existing file. The copy starts from the source stream's
            // current position.
            using (var file = File.Open(fileName, FileMode.Create))
            {
                stream.CopyTo(file);
                file.Close();
            }            
        }


        public DateTime GetFolderCreationDateTime(string path)
        {
            // The creation time is returned in UTC, not local time.
            return Directory.GetCreationTimeUtc(path);
        }

        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public void RenameFile(string oldName, string newName)
        {
            // File.Move throws if a file named newName already exists.
            File.Move(oldName, newName);
        }
    }
}
