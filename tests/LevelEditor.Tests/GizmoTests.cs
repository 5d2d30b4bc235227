/*
 * Traces the editor's gizmos from placement to the gizmo menu. Placed entities get gizmo objects,
 * and the foldout opened by the gizmo button offers one toggle per type plus a master toggle.
 * Turning toggles off updates IGizmoSettingsManager, the client setting and the gizmos in the
 * scene. Toggles are found by their localized text, so the test reads the same keys through
 * ILocalizationHandler.
 */
using System.Linq;
using SongsOfConquest;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using SongsOfConquest.LevelEditor.Gizmos;
using TMPro;
using UnityEngine;
using Xunit;

namespace LevelEditor.Tests
{
    public class GizmoTests
    {
        /// <summary>
        /// Blueprint ids passed to Create; the test relies only on which gizmo each one yields.
        /// </summary>
        private const ushort HostileCamp = 150;
        private const ushort Castle = 54;

        [Fact]
        public void GizmoMenuToggleHidesThePlacedHostilesArmyValue()
        {
            using var session = new EditorSession();
            session.EnterEditor();
            var facade = session.Resolve<ILevelEditorFacade>();
            facade.MapEntities.Add(facade.MapEntities.Create(new Vector2Int(60, 60), HostileCamp));
            // Two frames pass so the new entity's gizmo exists before FindObjectsOfType runs.
            session.Frames(2);

            // The placed hostile gets its gizmo, whose army value label shows.
            var gizmo = Object.FindObjectsOfType<HostileGizmo>().Single();
            var label = gizmo.GetComponentsInChildren<TextMeshPro>(true).Single();
            Assert.True(label.gameObject.activeSelf);

            // A castle with an initial marketplace previews it on its build site.
            var castle = facade.MapEntities.Create(new Vector2Int(40, 40), Castle);
            // The build-site data must be creatable; it is edited, written back with
            // OverrideDataWithComponent, and only then is the castle added.
            Assert.True(castle.TryCreateOverridableDataForComponent<HasBuildSitesComponent, HasBuildSitesComponentOverridableData>(session.Resolve<IObjectSerializer>(), out var sites));
            sites.InitialBuildingReferences.Add(new BuildSiteReference { IsAgnostic = true, ConversionBuilding = ConvertTownBuildingType.Marketplace, IsEmpty = false });
            castle.Format.OverrideDataWithComponent(session.Resolve<IObjectSerializer>(), sites);
            facade.MapEntities.Add(castle);
            session.Frames(2);
            // The build-site gizmo must hold exactly one child, matching the single initial
            // building added above.
            Assert.Single(Object.FindObjectsOfType<HasBuildSitesGizmo>().Single().transform.Cast<Transform>());

            // The gizmo button opens the foldout with one toggle per gizmo type and the master toggle.
            session.Click("GizmoButton");
            // Only toggles parented directly to GizmoFoldoutTransform are counted.
            var toggles = Object.FindObjectsOfType<UIToggle>().Where(x => x.transform.parent.name == "GizmoFoldoutTransform").ToArray();
            // There is one toggle per GizmoDrawType value plus the master toggle: with N enum
            // values, N + 1 toggles.
            Assert.Equal(System.Enum.GetValues(typeof(GizmoDrawType)).Length + 1, toggles.Length);
            string armyValue = session.Resolve<ILocalizationHandler>().GetText("LevelEditor/GizmoMenu/Type/ArmyValue");
            var armyValueToggle = toggles.Single(x => x.Text == armyValue);
            Assert.True(armyValueToggle.ToggleValue);

            // ToggleValue is set directly; after one frame, both the label and the settings
            // manager report ArmyValue as hidden.
            armyValueToggle.ToggleValue = false;
            session.Frames(1);
            Assert.False(label.gameObject.activeSelf);
            Assert.False(session.Resolve<IGizmoSettingsManager>().IsVisible(GizmoDrawType.ArmyValue));

            // The master toggle switches the gizmo setting off and greys out the per-type toggles.
            string all = session.Resolve<ILocalizationHandler>().GetText("LevelEditor/GizmoMenu/AllGizmos");
            toggles.Single(x => x.Text == all).ToggleValue = false;
            Assert.False(session.Resolve<IClientSettings>().LevelEditorShowGizmos);
            // The per-type toggle stays in the scene but stops being interactable while the master
            // toggle is off.
            Assert.False(armyValueToggle.Interactable);
            session.Frames(1);
            Assert.False(gizmo.gameObject.activeInHierarchy);

            // A second click closes the foldout and drops its per-type toggles.
            session.Click("GizmoButton");
            session.Frames(1);
            // FindObjectsOfType(true) includes inactive objects, so this checks that the toggle is
            // gone, not just hidden.
            Assert.DoesNotContain(Object.FindObjectsOfType<UIToggle>(true), x => x == armyValueToggle);
        }
    }
}
