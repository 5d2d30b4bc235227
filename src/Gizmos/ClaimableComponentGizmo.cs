/*
 * Marks a claimable entity in the level editor with a view-radius circle and cross in its starting
 * team's colour, plus an optional floating label naming that team. RefreshData resolves the data,
 * colour, radius and label on every call. DrawGizmo draws only the circle and cross, and only when
 * the ViewRadius setting is on. The label is a TextMeshPro object, so it is shown or hidden
 * through its active state rather than through DrawGizmo.
 */
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SongsOfConquest.LevelEditor.Gizmos
{
	public class ClaimableComponentGizmo : AbtractMapEntityGizmo
	{
		[SerializeField]
		private TextMeshPro _text;

		private Color _radiusColor = new(0.5f, 1f, 0.5f, 0.7f);
		private float _radius = 1;
		
		private bool _viewRadiusEnabled;

		public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
		{
			if (blueprint == null || !blueprint.IsVisibleInLevelEditor)
				return false;
			
			return blueprint.GetType() == typeof(ClaimableComponent);
		}

		public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
		{
			_viewRadiusEnabled = GizmoSettings.IsVisible(GizmoDrawType.ViewRadius);

			var data = viewHandler.Entity.Blueprint.GetComponentBlueprint<ClaimableComponent>()
				.CreateOverridableData() as ClaimableComponentOverridableData;
			
			viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, data);
			TryPlaceInCenter(viewHandler);

			// Clamps small radii so the circle stays visible: a ViewRadius of 0 draws at 0.5,
			// while 3 stays 3.
			_radius = Mathf.Max(.5f, data.ViewRadius);

			_radiusColor = GetTeamColor(data.StartingTeam);

			// The label appears only for a non-neutral starting team and only when the
			// ClaimedIndicator setting is on.
			_text.gameObject.SetActive(data.StartingTeam.Team != StartingTeamType.Neutral && GizmoSettings.IsVisible(GizmoDrawType.ClaimedIndicator));
			_text.color = GetTeamColor(data.StartingTeam);
			// Builds the localisation key from the team enum's name.
			_text.text = Localization.GetText($"LevelEditor/StartingTeam/{data.StartingTeam.Team}");
		}

		public override void DrawGizmo()
		{
			if (_viewRadiusEnabled)
			{
				using var lineWidthScope = Drawing.Draw.ingame.WithLineWidth(2);
				
				var basePos = transform.position;
				Drawing.Draw.ingame.CircleXZ(basePos, _radius, _radiusColor);
				// The cross is twice the radius long, so it spans the circle's full diameter.
				Drawing.Draw.ingame.CrossXZ(basePos, _radius * 2, _radiusColor);
			}
		}
	}
}
