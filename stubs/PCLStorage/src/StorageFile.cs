// Replacement of PCLStorage's file over System.IO. A new name is taken relative to the file's folder; a full path stays as it is.
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    class StorageFile : IFile
    {
        public StorageFile(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public Task<Stream> OpenAsync(FileAccess fileAccess)
        {
            Stream stream = new FileStream(Path, FileMode.Open, System.IO.FileAccess.ReadWrite, FileShare.None);
            return Task.FromResult(stream);
        }

        // The only option is ReplaceExisting: a file already at the new name is overwritten.
        public Task RenameAsync(string newName, NameCollisionOption collisionOption)
        {
            var newPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), newName);
            File.Move(Path, newPath, true);
            Path = newPath;
            return Task.CompletedTask;
        }

        public Task DeleteAsync()
        {
            File.Delete(Path);
            return Task.CompletedTask;
        }
    }
}
