// Replacement of PCLStorage's FileSystem over System.IO.
using System;
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// Each collision option enum holds only ReplaceExisting, while PCLStorage also has
    /// GenerateUniqueName and FailIfExists.
    /// </summary>
    public enum CreationCollisionOption
    {
        ReplaceExisting
    }

    public enum NameCollisionOption
    {
        ReplaceExisting
    }

    public enum ExistenceCheckResult
    {
        NotFound,
        FileExists,
        FolderExists
    }

    public enum FileAccess
    {
        ReadAndWrite
    }

    public class FileSystem
    {
        public static FileSystem Current { get; } = new FileSystem();

        // The app's local folder: on Android the same one Environment.SpecialFolder.Personal gives.
        public IFolder LocalStorage => new Folder(Environment.GetFolderPath(Environment.SpecialFolder.Personal));

        public Task<IFolder> GetFolderFromPathAsync(string path)
        {
            return Task.FromResult<IFolder>(Directory.Exists(path) ? new Folder(path) : null);
        }
    }
}
