// Replacement for the maker's platform layer path: a path on disk, absolute or relative to the data folder.
using System;

namespace Bitwave.Platform
{
    [Serializable]
    public readonly struct FileSystemPath
    {
        public string Path { get; }

        public FileSystemPath(string path)
        {
            Path = path;
        }

        public override string ToString() => Path ?? string.Empty;
    }
}
