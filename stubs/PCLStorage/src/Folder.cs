// Replacement of PCLStorage's folder over System.IO. Names are taken relative to the folder; a full path stays as it is.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// DeleteAsync deletes any folder, LocalStorage included, where PCLStorage refuses its root
    /// storage folder; GetFolderAsync throws System.IO's DirectoryNotFoundException rather than
    /// PCLStorage's own.
    /// </summary>
    class Folder : IFolder
    {
        public Folder(string path)
        {
            Path = path;
        }

        public string Name => System.IO.Path.GetFileName(Path.TrimEnd(System.IO.Path.DirectorySeparatorChar));

        public string Path { get; }

        // The only option is ReplaceExisting: an existing file is emptied.
        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            var path = System.IO.Path.Combine(Path, desiredName);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[0]);
            return Task.FromResult<IFile>(new StorageFile(path));
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name)
        {
            var path = System.IO.Path.Combine(Path, name);
            if (Directory.Exists(path))
                return Task.FromResult(ExistenceCheckResult.FolderExists);
            if (File.Exists(path))
                return Task.FromResult(ExistenceCheckResult.FileExists);
            return Task.FromResult(ExistenceCheckResult.NotFound);
        }

        public Task<IFolder> GetFolderAsync(string name)
        {
            var path = System.IO.Path.Combine(Path, name);
            if (!Directory.Exists(path))
                throw new DirectoryNotFoundException($"Folder does not exist: {path}");
            return Task.FromResult<IFolder>(new Folder(path));
        }

        public Task<IList<IFolder>> GetFoldersAsync()
        {
            IList<IFolder> folders = Directory.GetDirectories(Path).Select(d => (IFolder)new Folder(d)).ToList();
            return Task.FromResult(folders);
        }

        public Task DeleteAsync()
        {
            Directory.Delete(Path, true);
            return Task.CompletedTask;
        }
    }
}
