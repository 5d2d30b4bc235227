/*
 * Builds the starting map for a new adventure: every tile gets type Land3 and elevation 2, all
 * other per-tile layers are zeroed byte arrays of width times height, and the entity list starts
 * empty. Generate returns the same result as an already-completed, successful async response with
 * an empty message.
 */
using System.Linq;
using Fennelia.Utilities;
using SongsOfConquest.Client.MapGenerators;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class EmptyAdventureEditorMapGenerator : IEditorMapGenerator
    {
        public LevelEditorMapGeneratorType Type => LevelEditorMapGeneratorType.Empty;

        public Async<AsyncResponse<Common.Map.MapFormat>> Generate(Vector2Int size, ILevelEditorMapGeneratorSettings settings)
        {
            return Async<AsyncResponse<Common.Map.MapFormat>>.MakePrecompleted(new AsyncResponse<Common.Map.MapFormat>(true, GenerateSync(size, settings), ""));
        }

        public Common.Map.MapFormat GenerateSync(Vector2Int size, ILevelEditorMapGeneratorSettings settings)
        {
            int mapSize = size.x * size.y;
            // Elevation layer filled with 2 on every tile, unlike the zeroed layers below.
            byte[] basePlane = new byte[mapSize];
            for (int i = 0; i < basePlane.Length; i++)
            {
                basePlane[i] = 2;
            }
            // The nested Metadata and Contents initializers set members on the objects the
            // MapFormat constructor creates, so those objects must already exist after
            // construction.
            return new Common.Map.MapFormat()
            {
                Metadata =
                {
                    Name = "new map",
                    PathName = "new_map",
                    Size = size
                },
                Contents =
                {
                    ThemesArray = new byte[mapSize],
                    TypesArray = Enumerable.Repeat((byte)TileType.Land3, mapSize).ToArray(),
                    ElevationsArray = basePlane,
                    DecorationsArray = new byte[mapSize],
                    EffectsArray = new byte[mapSize],
                    RoadsArray = new byte[mapSize],
                    WaterArray = new byte[mapSize],
                    MapEntities = new System.Collections.Generic.List<Common.Map.MapEntityFormat>(),
                    VariationsArray = new byte[mapSize],
                    StandaloneDecorationsArray = new byte[mapSize],
                    BridgesArray = new byte[mapSize],
                    CustomTypesArray = new byte[mapSize]
                }
            };
        }
    }
}
