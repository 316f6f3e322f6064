// Replacement of PCLStorage's IFile over System.IO.
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    public interface IFile
    {
        Task<Stream> OpenAsync(FileAccess fileAccess);

        Task RenameAsync(string newName, NameCollisionOption collisionOption);

        Task DeleteAsync();
    }
}
