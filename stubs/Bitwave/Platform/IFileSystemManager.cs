// Replacement for the maker's platform layer file system interface.
using System.Threading;
using Cysharp.Threading.Tasks;

namespace Bitwave.Platform
{
    public interface IFileSystemManager
    {
        /// <summary>The absolute path on disk: relative paths lie under the data folder.</summary>
        UniTask<string> ResolvePath(FileSystemPath path);

        UniTask<FileInfo> GetFileInfo(FileSystemPath path, CancellationToken cancellationToken = default);
    }
}
