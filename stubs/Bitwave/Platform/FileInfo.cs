// Replacement for the maker's platform layer file description: what the platform reports about a file.
using System;

namespace Bitwave.Platform
{
    public readonly struct FileInfo
    {
        /// <summary>Local time; DateTime.MinValue when it is unknown.</summary>
        public readonly DateTime LastWriteTime;

        public FileInfo(DateTime lastWriteTime)
        {
            LastWriteTime = lastWriteTime;
        }
    }
}
