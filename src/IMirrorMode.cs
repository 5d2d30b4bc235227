/*
 * Holds a mirror mode and maps one position to its mirrored positions within the map size.
 */
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public interface IMirrorMode
    {
        MirrorMode Get();
        void Set(MirrorMode mode);

        Vector2Int[] GetPositions(Vector2Int originalPosition, Vector2Int mapSize);
    }
}
