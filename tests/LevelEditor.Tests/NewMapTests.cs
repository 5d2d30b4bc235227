/*
 * Tests drive the editor's new-map window through the UI and check the map that the facade's
 * serialization holds afterwards. CreateMap clicks the header's New button, fills the window's
 * fields (found by object name), confirms, and runs five frames; each test then reads the result
 * through GetMap or MapEntities. The tests check that each generator type gives its own kind of
 * map, that one island seed gives the same water, and that the random map's layout sets its towns
 * and win conditions. They also check that a name already saved leaves the window open and keeps
 * the current map, and that the random generator's map cache treats a standalone decoration as
 * blocked.
 */
using System;
using System.Linq;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class NewMapTests
    {
        /// <summary>
        /// Searches inactive children too, because some of the window's fields may be hidden when
        /// the window opens; the first object with that name wins.
        /// </summary>
        private static T Field<T>(NewWindow window, string name) where T : Component
        {
            return window.GetComponentsInChildren<T>(true).First(x => x.name == name);
        }

        /// <summary>Opens the new map window from the header, fills it in and confirms.</summary>
        private static NewWindow CreateMap(EditorSession session, string name, LevelEditorMapGeneratorType generator, string seed = null, int layout = 0)
        {
            session.Click("_btnNew");
            NewWindow window = UnityEngine.Object.FindObjectOfType<NewWindow>(true);
            Field<UITextMeshInputField>(window, "Name").InputFieldValue = name;
            // The dropdown's option order is taken to match AllMapGeneratorTypes, so the
            // generator's index in that array is its option index.
            Field<UITextMeshDropdown>(window, "GeneratorDropdown").DropdownValue =
                Array.IndexOf(session.Resolve<ILevelEditorFacade>().Serialization.AllMapGeneratorTypes, generator);
            // Option 0 is the size the Empty case expects: MapSize.Small, so the map measures
            // (int)MapSize.Small tiles on each side.
            Field<UITextMeshDropdown>(window, "Size").DropdownValue = 0;
            // A null seed leaves whatever seed the window already shows.
            if (seed != null)
            {
                Field<UITextMeshInputField>(window, "RandomSeedInput").InputFieldValue = seed;
            }
            Field<UITextMeshDropdown>(window, "RandomGeneratorLayoutDropdown").DropdownValue = layout;
            session.Click("ConfirmButton");
            // Five frames let the generation and the map load finish before callers read the map.
            session.Frames(5);
            return window;
        }

        [Theory]
        [InlineData(LevelEditorMapGeneratorType.Empty)]
        [InlineData(LevelEditorMapGeneratorType.Island)]
        [InlineData(LevelEditorMapGeneratorType.RandomMap)]
        public void NewMapWindowGeneratesTheChosenMap(LevelEditorMapGeneratorType generator)
        {
            using var session = new EditorSession();
            session.EnterEditor();
            NewWindow window = CreateMap(session, "fresh", generator);

            MapFormat map = session.Resolve<ILevelEditorFacade>().Serialization.GetMap();
            Assert.False(window.IsOpen);
            Assert.Equal("fresh", map.Metadata.PathName);
            // Each generator is checked only for what sets it apart. An empty map has no entities;
            // an island has both water and dry tiles; a random map has entities.
            switch (generator)
            {
                case LevelEditorMapGeneratorType.Empty:
                    Assert.Equal(Vector2Int.one * (int)MapSize.Small, map.Metadata.Size);
                    Assert.Empty(map.Contents.MapEntities);
                    break;
                case LevelEditorMapGeneratorType.Island:
                    Assert.Contains(map.Contents.WaterArray, water => water > 0);
                    Assert.Contains(map.Contents.WaterArray, water => water == 0);
                    break;
                case LevelEditorMapGeneratorType.RandomMap:
                    Assert.NotEmpty(map.Contents.MapEntities);
                    break;
            }
        }

        [Fact]
        public void TheSeedDecidesTheIsland()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            ILevelEditorFacade facade = session.Resolve<ILevelEditorFacade>();

            CreateMap(session, "a", LevelEditorMapGeneratorType.Island, "42");
            // ToArray takes a snapshot, so the next CreateMap cannot change the values being
            // compared.
            byte[] first = facade.Serialization.GetMap().Contents.WaterArray.ToArray();
            CreateMap(session, "b", LevelEditorMapGeneratorType.Island, "42");
            byte[] same = facade.Serialization.GetMap().Contents.WaterArray.ToArray();
            CreateMap(session, "c", LevelEditorMapGeneratorType.Island, "4242");

            Assert.Equal(first, same);
            Assert.NotEqual(first, facade.Serialization.GetMap().Contents.WaterArray);
        }

        [Fact]
        public void TheLayoutDecidesTheRandomMapsTowns()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            ILevelEditorFacade facade = session.Resolve<ILevelEditorFacade>();

            // Layout 1 runs first and layout 0 second. The second pass therefore also shows that
            // layout 1's three win conditions are replaced by layout 0's two, not added to them.
            foreach ((int layout, int towns, int winConditions) in new[] { (1, 4, 3), (0, 2, 2) })
            {
                CreateMap(session, "layout" + layout, LevelEditorMapGeneratorType.RandomMap, "2024", layout);
                Assert.Equal(towns, facade.MapEntities.All.Count(x => x.Blueprint.Category == MapEntityCategory.Town));
                // The layout's win conditions, none of the layout chosen before.
                Assert.Equal(winConditions, facade.Serialization.GetMap().Metadata.WinConditions.Length);
                // No two entities stack on one tile, so the load's clean-up leaves the editor and the map alike.
                Assert.Equal(facade.Serialization.GetMap().Contents.MapEntities.Count, facade.MapEntities.All.Count);
            }
        }

        [Fact]
        public void ATakenNameKeepsTheMapAndShowsTheWarning()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            ILevelEditorFacade facade = session.Resolve<ILevelEditorFacade>();
            facade.Serialization.SaveLevel("taken");
            session.Frames(5);
            // The map on screen is renamed "current", so the saved file "taken" differs from it
            // and a rejected create can be detected by the name staying "current".
            facade.Serialization.NewEmptyLevel("current", MapSize.Medium);

            NewWindow window = CreateMap(session, "taken", LevelEditorMapGeneratorType.RandomMap);

            Assert.True(window.IsOpen);
            Assert.True(Field<UITransform>(window, "NameWarning").Active);
            Assert.Equal("current", facade.Serialization.GetMap().Metadata.PathName);
            // No layout's win conditions reach the map that stays.
            Assert.Empty(facade.Serialization.GetMap().Metadata.WinConditions);
        }

        [Fact]
        public void TheRandomMapsEntitiesKeepOffStandaloneDecorations()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            // The empty generator is called directly, so no window or seed is involved.
            MapFormat map = new EmptyAdventureEditorMapGenerator().GenerateSync(Vector2Int.one * 16, null);
            // The array is row-major over the 16-tile width, so index 5 + 5 * 16 = 85 is tile (5,
            // 5).
            map.Contents.StandaloneDecorations[5 + 5 * 16] = 1;

            var cache = new RandomMapGeneratorMapCache(map, session.Resolve<Fennelia.Cartography.ICartographyManifest>(), session.Resolve<Fennelia.Cartography.ICartographyConverter>());

            // The decorated tile is blocked, while its neighbour (6, 5) shows that the block
            // covers only that one tile.
            Assert.True(cache.IsBlocked(new Vector2Int(5, 5)));
            Assert.False(cache.IsBlocked(new Vector2Int(6, 5)));
        }
    }
}
