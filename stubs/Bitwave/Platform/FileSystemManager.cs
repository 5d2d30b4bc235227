// Replacement for the maker's platform layer file system: the real file system, relative paths under the data folder.
using System;
using System.IO;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Bitwave.Platform
{
    /// <summary>
    /// Relative paths are taken under Application.persistentDataPath, the engine's data folder.
    /// </summary>
    public class FileSystemManager : IFileSystemManager
    {
        public async UniTask<string> ResolvePath(FileSystemPath path)
        {
            return Resolve(path);
        }

        public async UniTask<FileInfo> GetFileInfo(FileSystemPath path, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            string resolved = Resolve(path);
            return new FileInfo(File.Exists(resolved) ? File.GetLastWriteTime(resolved) : DateTime.MinValue);
        }

        private static string Resolve(FileSystemPath path)
        {
            string value = path.Path ?? string.Empty;
            return Path.IsPathRooted(value) ? Path.GetFullPath(value) : Path.GetFullPath(Path.Combine(Application.persistentDataPath, value));
        }
    }
}
