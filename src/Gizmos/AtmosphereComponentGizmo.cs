/*
 * Shows an atmosphere component's reach as two green circles in the level editor. A thick inner
 * ring marks the radius, and a thinner, fainter outer ring marks where blending ends. RefreshData
 * computes both radii and moves this gizmo's transform 1.5 units above the entity, and DrawGizmo
 * centres both circles on that transform position.
 */
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using Color = UnityEngine.Color;
using Vector3 = UnityEngine.Vector3;

namespace SongsOfConquest.LevelEditor.Gizmos
{
	public class AtmosphereComponentGizmo : AbtractMapEntityGizmo
	{
		private bool _isVisible;
		private float _innerRadius;
		private float _outerRadius;
		
		public override bool CanDrawFor(IMapEntityComponentBlueprint blueprint)
		{
			return blueprint != null && blueprint.GetType() == typeof(AtmosphereComponent);
		}
		
		public override void RefreshData(LevelEditorMapEntityViewHandler viewHandler)
		{
			_isVisible = GizmoSettings.IsVisible(GizmoDrawType.Atmosphere);
			if (!_isVisible)
			{
				return;
			}

			var data = viewHandler.Entity.Blueprint.GetComponentBlueprint<AtmosphereComponent>()
				.CreateOverridableData() as AtmosphereComponentOverridableData;
			
			viewHandler.Entity.Format.PopulateOverridableData(ObjectSerializer, data);
			var position = Facade.Render.PointToWorld(viewHandler.Entity.Position);
			position.y += 1.5f;
			transform.position = position;

			_innerRadius = data.Radius;
			// The outer radius adds the blend band to the inner one; for example, Radius 3 and
			// BlendDistance 2 give rings at 3 and 5.
			_outerRadius = data.Radius + data.BlendDistance;
		}

		public override void DrawGizmo()
		{
			if (!_isVisible)
				return;

			// The inner ring uses width 4 and alpha 0.32 and the outer ring width 2 and alpha
			// 0.16, so the core reads stronger than the blend edge.
			using (Drawing.Draw.ingame.WithLineWidth(4))
			{
				Drawing.Draw.ingame.Circle(transform.position, new(0, 1, 0), _innerRadius, new Color(0, 1, 0, 0.32f));
			}
			
			using (Drawing.Draw.ingame.WithLineWidth(2))
			{
				Drawing.Draw.ingame.Circle(transform.position, new(0, 1, 0), _outerRadius, new Color(0, 1, 0, 0.16f));
			}
		}
	}
}
