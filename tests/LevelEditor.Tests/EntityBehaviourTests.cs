using System.Linq;
using LevelEditor.UI;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class EntityBehaviourTests
    {
        private const ushort GoldPile = 69;
        private const ushort Castle = 54;
        private const ushort ArtifactPickup = 218;
        private const ushort RandomArtifactMinor = 221;
        private const ushort HostileCamp = 150;
        private const ushort StoryActor = 200;
        private const ushort GoldMine = 140;
        private const ushort ExperienceSettlement = 120;
        private const ushort TeamBanner = 230;
        private const ushort FactionDwelling = 440;
        private const ushort BattleSpawnpointDefault = 1;
        private const ushort BattleCrate = 13;

        private static string ActiveVariant(LevelEditorMapEntityViewHandler handler)
        {
            var controller = handler.View.GetComponentInChildren<VariantController>();
            return controller.transform.Cast<Transform>().Single(x => x.gameObject.activeSelf).name;
        }

        [Fact]
        public void PlacedEntityViewShowsTheVariantTheCycleButtonPicks()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            facade.MapEntities.Add(facade.MapEntities.Create(new Vector2Int(60, 60), GoldPile));
            session.Frames(1);
            var goldPile = Assert.Single(facade.MapEntities.All);
            var handler = session.Resolve<ILevelEditorMapEntityViewManager>().GetViewHandler(goldPile.Id);

            // The view's variant controller was injected with the entity and shows the tile's variation.
            Assert.Equal("Variant0", ActiveVariant(handler));

            // Selecting it with the camera tool offers the cycle button, which steps the variation under it.
            session.Click("CameraButton");
            session.Drag(false, new Vector2Int(60, 60));
            Assert.Same(goldPile, session.Resolve<ICameraTool>().SelectedEntity);
            session.Click("CycleVariantButton");
            Assert.Equal("Variant1", ActiveVariant(handler));
            session.Click("CycleVariantButton");
            session.Click("CycleVariantButton");
            Assert.Equal("Variant0", ActiveVariant(handler));
        }

        /// <summary>Places a blueprint on a tile the way the entity tool does and returns the view it got.</summary>
        private static Transform Place(EditorSession session, ushort blueprint, Vector2Int tile)
        {
            var facade = session.Resolve<ILevelEditorFacade>();
            var entity = facade.MapEntities.Create(tile, blueprint);
            facade.MapEntities.Add(entity);
            session.Frames(2);
            return session.Resolve<ILevelEditorMapEntityViewManager>().GetViewHandler(entity.Id).View.transform;
        }

        /// <summary>The names of the active objects directly under the view's editor prefab.</summary>
        private static string[] Shown(Transform view)
        {
            return view.GetChild(0).Cast<Transform>().Where(x => x.gameObject.activeSelf).Select(x => x.name).ToArray();
        }

        /// <summary>
        /// Selects the entity on the tile with the camera tool and overrides the property-panel field
        /// labelled <paramref name="label"/>, opening its section first when it is collapsed.
        /// </summary>
        private static T OverrideField<T>(EditorSession session, Vector2Int tile, string label) where T : Component
        {
            session.Click("CameraButton");
            session.Drag(false, tile);
            var panel = Object.FindObjectOfType<MapEditorPropertiesPanelController>(true);
            var widget = panel.GetComponentsInChildren<T>(true).Single(x => (x is UITextMeshDropdown dropdown ? dropdown.Text : ((UITextMeshInputField)(Component)x).Text) == label);
            var section = widget.GetComponentInParent<ToggleOverrideSection>(true);
            if (!widget.gameObject.activeInHierarchy)
            {
                section.GetComponentsInChildren<UIButton>(true).First(x => x.name == "_expandButton").Click();
            }
            section.GetComponentsInChildren<UIToggle>(true).First(x => x.name == "_toggle").ToggleValue = true;
            session.Frames(1);
            Assert.True(widget.gameObject.activeInHierarchy);
            return widget;
        }

        /// <summary>The index of the dropdown option that shows the given enum value.</summary>
        private static int Option(EditorSession session, UITextMeshDropdown dropdown, System.Type enumType, string value)
        {
            string text = session.Resolve<IEnumLocalizer>().GetTranslation(enumType, value).name;
            return dropdown.Options.Select(x => x.Text).ToList().IndexOf(text);
        }

        [Fact]
        public void FactionBuildingShowsTheFactionOfTheGroundThemePaintedUnderIt()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var tile = new Vector2Int(60, 60);
            var view = Place(session, FactionDwelling, tile);
            Assert.Equal(new[] { "ArleonBarracks(Clone)" }, Shown(view));

            // Theme 1 under it stands for the second faction: its building replaces the first.
            session.Click("DrawThemeButton");
            string theme1 = "Button: " + session.Resolve<ILocalizationHandler>().TryGetText("LevelEditor/Themes/1", "LevelEditor/Themes/1 (Unlocalized)");
            Object.FindObjectsOfType<MapEditorSubToolButton>().First(x => x.Active && x.name == theme1).Click();
            // A stroke across the building, not a click on it: a click would select it and the
            // panel's write-back would redraw it whether or not it follows the ground.
            session.Drag(false, tile + Vector2Int.left, tile, tile + Vector2Int.right);
            Assert.Equal(new[] { "LothCrypt(Clone)" }, Shown(view));
        }

        [Fact]
        public void TeamBannerTakesTheColourPickedInThePropertyPanel()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var tile = new Vector2Int(60, 60);
            var node = Place(session, TeamBanner, tile).GetComponentInChildren<TeamColorNode>();
            Assert.Equal((int)TeamColor.Red, node.Color);

            var dropdown = OverrideField<UITextMeshDropdown>(session, tile, "Color");
            dropdown.DropdownValue = Option(session, dropdown, typeof(TeamColor), nameof(TeamColor.Green));
            session.Frames(1);
            Assert.Equal((int)TeamColor.Green, node.Color);
        }

        [Fact]
        public void CastleShowsTheTownOfTheFactionForcedInThePropertyPanel()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var tile = new Vector2Int(60, 60);
            var view = Place(session, Castle, tile);
            Assert.Equal(new[] { "ArleonTown(Clone)" }, Shown(view));

            var dropdown = OverrideField<UITextMeshDropdown>(session, tile, "Forced Faction");
            dropdown.DropdownValue = Option(session, dropdown, typeof(SongsOfConquest.FactionTypes), nameof(SongsOfConquest.FactionTypes.Rana));
            session.Frames(1);
            Assert.Equal(new[] { "RanaTown(Clone)" }, Shown(view));
        }

        [Fact]
        public void PickupHostileAndStoryActorPreviewTheirContent()
        {
            using var session = new EditorSession();
            session.EnterEditor();

            // The artifact pickup shows its artifact, and the one picked in the panel instead.
            var artifactTile = new Vector2Int(40, 40);
            var artifact = Place(session, ArtifactPickup, artifactTile);
            Assert.Equal(new[] { "Artifact SwordOfValor (blank prefab)(Clone)" }, Shown(artifact));
            var reference = OverrideField<UITextMeshDropdown>(session, artifactTile, "Reference");
            reference.DropdownValue = Option(session, reference, typeof(ArtifactTypes), nameof(ArtifactTypes.BootsOfHaste));
            session.Frames(1);
            Assert.Equal(new[] { "Artifact BootsOfHaste (blank prefab)(Clone)" }, Shown(artifact));

            // A random artifact holds three picks and shows one of them at a time.
            var random = Place(session, RandomArtifactMinor, new Vector2Int(50, 40));
            Assert.Equal(4, random.GetChild(0).childCount);
            Assert.Single(Shown(random));

            // The hostile camp shows its first troop instead of the placeholder icon.
            Assert.Equal(new[] { "Units/Neutral/Wolf/Name (adventure)(Clone)" }, Shown(Place(session, HostileCamp, new Vector2Int(60, 40))));

            // A story actor with a (random) commander shows it with the visible marker.
            var actor = Shown(Place(session, StoryActor, new Vector2Int(70, 40)));
            Assert.Equal("IconFilledVisible", actor[0]);
            Assert.StartsWith("Story Actor Commander Random", Assert.Single(actor.Skip(1)));
        }

        [Fact]
        public void RandomPartsShowAtMostOnePartPerMineAndEachPartSomewhere()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            // A mine shows one of its parts or none; each hut of a settlement is rolled on its own.
            Random.InitState(7);
            var mines = Enumerable.Range(0, 12).Select(i => Shown(Place(session, GoldMine, new Vector2Int(20 + 4 * i, 30)))).ToList();
            Assert.All(mines, x => Assert.True(x.Length <= 1));
            Assert.Contains(mines, x => x.SequenceEqual(new[] { "Cart" }));
            Assert.Contains(mines, x => x.SequenceEqual(new[] { "Barrels" }));
            Assert.Contains(mines, x => x.Length == 0);

            var settlements = Enumerable.Range(0, 6).Select(i => Shown(Place(session, ExperienceSettlement, new Vector2Int(20 + 4 * i, 50)))).ToList();
            Assert.Contains(settlements, x => x.Length >= 2);
            Assert.Contains(settlements, x => x.Length < 3);
        }

        [Fact]
        public void BattleSpawnpointIconsFollowTheirTypeAndTheCrateTakesItsTint()
        {
            using var session = new EditorSession();
            session.EnterEditor(battle: true);
            var spawnpoint = new Vector2Int(4, 6);
            var icon = Place(session, BattleSpawnpointDefault, spawnpoint).GetComponentInChildren<SpriteRenderer>();
            var attacker = icon.sprite;
            var type = OverrideField<UITextMeshDropdown>(session, spawnpoint, "Type");
            type.DropdownValue = Option(session, type, typeof(TroopSpawnPointType), nameof(TroopSpawnPointType.Defending));
            session.Frames(1);
            Assert.NotSame(attacker, icon.sprite);

            var tile = new Vector2Int(12, 6);
            var crate = Place(session, BattleCrate, tile).GetComponentInChildren<SpriteRenderer>();
            Assert.Equal(Color.white, crate.color);
            OverrideField<UITextMeshInputField>(session, tile, "Y").InputFieldValue = "0.5";
            session.Frames(1);
            Assert.Equal(new Color(1f, 0.5f, 1f, 1f), crate.color);
        }
    }
}
