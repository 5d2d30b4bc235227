/*
 * Generates an island-style landscape map. The settings are read as WorldMapGeneratorSettings and
 * seed Unity's Random. SetupMap allocates and fills every per-tile layer, then GenerateGround
 * shapes the terrain from combined noise. Both are coroutines that must run in that order, because
 * ground generation writes into arrays that SetupMap creates.
 */
using System.Collections;
using System.Linq;
using Fennelia.Cartography;
using Fennelia.Utilities;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class IslandAdventureEditorMapGenerator : AbstractLandscapeEditorMapGenerator
    {
        public override LevelEditorMapGeneratorType Type => LevelEditorMapGeneratorType.Island;

        private readonly IAsyncTaskProcessor _taskProcessor;

        private NoiseMap _noiseMap;
        private WorldMapGeneratorSettings _settings;

        public IslandAdventureEditorMapGenerator(IAsyncTaskProcessor taskProcessor)
        {
            _taskProcessor = taskProcessor;
        }

        /// <summary>
        /// The response returned is the one built by GenerateSync, which reseeds Random and fills
        /// its own MapFormat; the mapFormat handed to the task processor completes only the local
        /// async.
        /// </summary>
        public override Async<AsyncResponse<MapFormat>> Generate(Vector2Int size, ILevelEditorMapGeneratorSettings settings)
        {
            InitializeSettings(settings);

            Async<AsyncResponse<MapFormat>> async = new();

            MapFormat mapFormat = new(size.x, size.y);

            _taskProcessor.Process(new[] { SetupMap(size, mapFormat), GenerateGround(mapFormat, size) }, () =>
            {
                async.Complete(new AsyncResponse<MapFormat>(success: true, mapFormat));
            });

            return Async<AsyncResponse<MapFormat>>.MakePrecompleted(new AsyncResponse<MapFormat>(true, GenerateSync(size, settings)));
        }

        public override MapFormat GenerateSync(Vector2Int size, ILevelEditorMapGeneratorSettings settings)
        {
            MapFormat mapFormat = new(size.x, size.y);

            InitializeSettings(settings);

            // Each enumerator is drained fully before the next starts, which keeps the required
            // order.
            IEnumerator generator = SetupMap(size, mapFormat);
            while (generator.MoveNext()) {}

            generator = GenerateGround(mapFormat, size);
            while (generator.MoveNext()) {}

            return mapFormat;
        }

        private void InitializeSettings(ILevelEditorMapGeneratorSettings settings)
        {
            // A settings object of any other type leaves _settings null, and the seed read below
            // then throws. Seeding makes the same seed repeat the same sequence of random choices.
            _settings = settings as WorldMapGeneratorSettings;
            
            Random.InitState((int)_settings.RandomSeed);
        }

        private IEnumerator SetupMap(Vector2Int size, MapFormat format)
        {
            // Integer Random.Range excludes its upper bound, so the theme is 0 to 3 and is shared
            // by every tile.
            byte terrainTheme = (byte)Random.Range(0, 4);
            
            // Each layer gets one entry per tile, width times height; a 64 by 64 map gets 4096.
            int mapSize = size.x * size.y;
            
            format.Metadata.Name = "new map";
            format.Metadata.PathName = "new map";
            format.Metadata.Size = size;

            format.Contents.Themes = Enumerable.Repeat(terrainTheme, mapSize).ToArray();
            format.Contents.Types = Enumerable.Repeat((byte)TerrainTypes.Coastal, mapSize).ToArray();
            format.Contents.Elevations = new byte[mapSize];
            format.Contents.Decorations = new byte[mapSize];
            format.Contents.Effects = new byte[mapSize];
            format.Contents.Roads = new byte[mapSize];
            format.Contents.Water = new byte[mapSize];
            format.Contents.MapEntities = new();
            format.Contents.Variations = new byte[mapSize];
            format.Contents.StandaloneDecorations = new byte[mapSize];

            yield return null;
        }

        private IEnumerator GenerateGround(MapFormat mapFormat, Vector2Int size)
        {
            // The noise and particle maps are each normalized before blurring and combining, and
            // the product is normalized again before it becomes terrain. The yields between steps
            // let a task processor split the work.
            _noiseMap = new NoiseMap(size, _settings);
            
            _noiseMap.Normalize();
            
            RollingParticleMap particleMap = new RollingParticleMap(size, _settings);
            particleMap.Normalize();

            yield return null;

            if (_settings.BlurIterations > 0)
            {
                particleMap.Values = BoxBlur.GetBlurred(particleMap.Values, _settings.BlurRadius, _settings.BlurIterations);
            }

            yield return null;

            MapGeneratorBase result = MapGeneratorBase.Multiply(_noiseMap, particleMap, _settings.NoiseAlpha);
            result.Normalize();

            yield return null;

            // Forwards each step of the terrain conversion as its own yield.
            IEnumerator generateGroundEnumerator = GenerateGroundFromNoise(mapFormat, result);
            while (generateGroundEnumerator.MoveNext())
            {
                yield return null;
            }

            yield return null;
        }
    }
}
