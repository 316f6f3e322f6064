/*
 * Keeps a guest tracking Guid in guestTrackingId.txt under the app data folder, so the same id is
 * read back across calls. Reading creates the file when it is absent and replaces unparsable
 * content with a new Guid. Forgetting deletes the file, so the next read starts with a fresh id.
 */
using System;
using System.IO;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.Business.Tracking.Services.Concretes
{
    public class GuestTrackingIdProvider : IGuestTrackingIdProvider
    {
        private IStorageDirectories storageDirectories;
        private readonly IFileService fileService;

        public GuestTrackingIdProvider(IStorageDirectories storageDirectories, IFileService fileService)
        {
            this.fileService = fileService;
            this.storageDirectories = storageDirectories;
        }

        private string FilePath
        {
            get
            {
                return Path.Combine(storageDirectories.AppDataFolder, "guestTrackingId.txt");
            }
        }

        public Guid GetGuestTackingId()
        {
            try
            {
                if (!fileService.FileExists(FilePath))
                {
                    this.InitGuestTackingId();
                }
                byte[] bytes = fileService.ReadAllBytes(FilePath);
                string chaine = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                Guid parsedValue;
                // Unreadable text, such as an empty file, fails parsing; a new Guid is then
                // written over it and returned.
                if (Guid.TryParse(chaine, out parsedValue))
                {
                    return parsedValue;
                }

                parsedValue = Guid.NewGuid();
                fileService.WriteAllBytes(FilePath, System.Text.Encoding.UTF8.GetBytes(parsedValue.ToString()));

                return parsedValue;
            }
            catch(Exception ex)
            {
                // Any failure in file access is reported, and a new Guid is returned without being
                // saved, so each failing call yields a different id.
                ex.Report(null, LogLevel.Error);
            }

            return Guid.NewGuid();
        }

        public void ForgetGuestTackingId()
        {
            if (fileService.FileExists(FilePath))
            {
                fileService.DeleteFile(FilePath);
            }
        }

        public void InitGuestTackingId()
        {
            // Leaves an existing id untouched, so calling this repeatedly keeps the same id.
            if (fileService.FileExists(FilePath))
                return;

            fileService.WriteAllBytes(FilePath, System.Text.Encoding.UTF8.GetBytes(Guid.NewGuid().ToString()));
        }
    }
}
