/*
 * Describes one area of a random map: its center and radius in tiles, its edge and full tile
 * lists, and its triangles. It places objects through an enumerator using a map cache and map
 * format, and can draw itself for debugging.
 */
namespace SongsOfConquest.LevelEditor
{
    using System.Collections;
    using System.Collections.Generic;
    using Fennelia.Cartography;
    using SongsOfConquest.Common.Map;
    using UnityEngine;

    public interface IRandomMapGeneratorArea
    {
        Vector2Int Center { get; set; }
        List<Vector2Int> EdgeTiles { get; }
        List<Vector2Int> AllTiles { get; }
        int RadiusInTiles { get; set; }
        List<RandomMapGeneratorAreaTriangle> AreaTriangles { get; set; }

        IEnumerator PlaceObjects(IMapEntityLevelEditorFacade levelEditorFacade, RandomMapGeneratorMapCache mapCache, MapFormat mapFormat);

        void CalculateTiles();

        void DebugDraw(ICartographyConverter converter, Color color);
    }
}
