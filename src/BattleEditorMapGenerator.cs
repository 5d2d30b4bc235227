/*
 * Builds a blank battle map of the requested size in memory: each per-tile layer is a zeroed byte
 * array of width times height entries, except the tile types, which are all Ground1, and the
 * entity list starts empty. Generate wraps the same synchronous result in an already-completed
 * async response marked successful with an empty message.
 */
using System.Linq;
using Fennelia.Utilities;
using SongsOfConquest.Client.MapGenerators;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class BattleEditorMapGenerator : IEditorMapGenerator
    {
        public LevelEditorMapGeneratorType Type => LevelEditorMapGeneratorType.Empty;

        public Async<AsyncResponse<Common.Map.MapFormat>> Generate(Vector2Int size, ILevelEditorMapGeneratorSettings settings)
        {
            return Async<AsyncResponse<Common.Map.MapFormat>>.MakePrecompleted(new AsyncResponse<Common.Map.MapFormat>(true, GenerateSync(size, settings), ""));
        }

        public Common.Map.MapFormat GenerateSync(Vector2Int size, ILevelEditorMapGeneratorSettings settings)
        {
            Common.Map.MapFormat map = new Common.Map.MapFormat();

            map.Metadata.Name = "Generated Battle Map";
            map.Metadata.PathName = "generated_battle_map";
            map.Metadata.Size = size;

            // One byte per tile in each layer, e.g. a 32 by 24 map gives 768 entries.
            int mapSize = map.Metadata.Size.x * map.Metadata.Size.y;

            map.Contents.ThemesArray = new byte[mapSize];
            // Enumerable.Repeat fills every tile with Ground1 rather than the zero default.
            map.Contents.TypesArray = Enumerable.Repeat((byte)TileType.Ground1, mapSize).ToArray();
            map.Contents.ElevationsArray = new byte[mapSize];
            map.Contents.DecorationsArray = new byte[mapSize];
            map.Contents.EffectsArray = new byte[mapSize];
            map.Contents.StandaloneDecorationsArray = new byte[mapSize];
            map.Contents.VariationsArray = new byte[mapSize];
            map.Contents.WaterArray = new byte[mapSize];
            map.Contents.RoadsArray = new byte[mapSize];
            map.Contents.BridgesArray = new byte[mapSize];
            map.Contents.CustomTypesArray = new byte[mapSize];
            map.Contents.MapEntities = new System.Collections.Generic.List<Common.Map.MapEntityFormat>();

            return map;
        }
    }
}
