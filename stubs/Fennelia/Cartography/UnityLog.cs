// Replacement for the maker's framework log: writes to the engine's Debug log with the category as prefix.
using UnityEngine;

namespace Fennelia.Cartography
{
    public class UnityLog : ILog
    {
        public void Info(string message, LogCategory category) => Debug.Log($"[{category}] {message}");
        public void Warning(string message, LogCategory category) => Debug.LogWarning($"[{category}] {message}");
    }
}
