// Replacement of PCLStorage's IFolder over System.IO.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PCLStorage
{
    public interface IFolder
    {
        string Name { get; }

        string Path { get; }

        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);

        Task<ExistenceCheckResult> CheckExistsAsync(string name);

        Task<IFolder> GetFolderAsync(string name);

        Task<IList<IFolder>> GetFoldersAsync();

        Task DeleteAsync();
    }
}
