/*
 * Shows a landscaper component's radius as a single translucent cyan circle in the level editor.
 * When the Landscaper setting is visible, RefreshData reads the radius and moves this gizmo 0.25
 * above the entity's world position. DrawGizmo centres the circle there, and while the setting is
 * hidden the old radius and position are kept but nothing is drawn.
 */
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using Vector3 = UnityEngine.Vector3;

namespace SongsOfConquest.LevelEditor.Gizmos
{
	public class LandscaperComponentGizmo : AbtractMapEntityGizmo
	{
		private bool _isVisible;
		private float _radius;
		
		public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
		{
			// Exact type match only; subclasses of LandscaperComponent are not drawn.
			return blueprint != null && blueprint.GetType() == typeof(LandscaperComponent);
		}
		
		public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
		{
			_isVisible = GizmoSettings.IsVisible(GizmoDrawType.Landscaper);
			if (!_isVisible)
			{
				return;
			}

			var data = viewHandler.Entity.Blueprint.GetComponentBlueprint<LandscaperComponent>()
				.CreateOverridableData() as LandscaperComponentOverridableData;
			
			viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, data);
			var position = Facade.Render.PointToWorld(viewHandler.Entity.Position);
			position.y += 0.25f;
			transform.position = position;

			_radius = data.Radius;
		}

		public override void DrawGizmo()
		{
			if (!_isVisible)
				return;

			using (Drawing.Draw.ingame.WithLineWidth(4))
			{
				Drawing.Draw.ingame.Circle(transform.position, new(0, 1, 0), _radius, new UnityEngine.Color(0, 1, 1, 0.32f));
			}
		}
	}
}
