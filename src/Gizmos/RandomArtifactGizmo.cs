/*
 * Shows a colored tier label above random-artifact pickups in the editor. CanDrawFor selects
 * entities by their component blueprint. RefreshData shows or hides the label according to the
 * RandomArtifacts gizmo setting. When the label is shown, RefreshData builds its text from the
 * component's static data. DrawGizmo draws nothing, so the TextMeshPro label is the only visual.
 */
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using TMPro;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor.Gizmos
{
    public class RandomArtifactGizmo : AbtractMapEntityGizmo
    {
        [Inject]
        private IArtifactLookup _lookup;

        [SerializeField]
        private TextMeshPro _text;

        public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
        {
            // This is an exact type comparison, so a subclass of RandomArtifactPickupComponent
            // does not match.
            return blueprint != null && blueprint.GetType() == typeof(RandomArtifactPickupComponent);
        }

        public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
        {
            if (GizmoSettings.IsVisible(GizmoDrawType.RandomArtifacts))
            {
                _text.gameObject.SetActive(true);
                RandomArtifactPickupComponent component = viewHandler.Entity.Blueprint.GetComponentBlueprint<RandomArtifactPickupComponent>();
                RandomArtifactPickupComponentStaticData staticData = component.CreateStaticData() as RandomArtifactPickupComponentStaticData;
                // If the static data is not the expected type, the label stays active but keeps
                // its previous text and position.
                if (staticData != null)
                {
                    TryPlaceInCenter(viewHandler);
                    // The color is the power-level color of an artifact that the lookup returns
                    // for this tier and category. The label therefore uses the lookup's own color
                    // scheme rather than a fixed color per tier.
                    string color = ColorUtility.ToHtmlStringRGB(_lookup.GetPowerLevelColor(_lookup.GetRandom(15, staticData.Tier, staticData.Category)));
                    // The tier number is inserted into the localization key, so each tier needs
                    // its own entry under LevelEditor/RandomArtifact/Tier/.
                    _text.text = "<color=#" + color + "> " + Localization.GetText($"LevelEditor/RandomArtifact/Tier/{staticData.Tier}") + "</color>";                
                }
            }
            else
            {
                _text.gameObject.SetActive(false);
            }
        }

        public override void DrawGizmo()
        {
        }
    }
}
