using System.Linq;
using Fennelia.Cartography;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using Unity.Mathematics;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Base of the gizmo prefabs that show extra information for one component of a placed entity.
	/// The view manager creates a gizmo through the gizmo factory for each component it can draw
	/// for, and calls RefreshData whenever the entity or the gizmo settings change. DrawGizmo is
	/// called every frame.
	/// </summary>
	public abstract class AbtractMapEntityGizmo : MonoBehaviour
	{
		[Inject] protected IObjectSerializer ObjectSerializer;
		[Inject] protected IGizmoSettingsManager GizmoSettings;
		[Inject] protected ICartographyConverter Converter;
		[Inject] protected ILocalizationHandler Localization;
		[Inject] protected ILevelEditorFacade Facade;

		public abstract bool CanDrawFor(IMapEntityComponentBlueprint blueprint);

		public abstract void RefreshData(LevelEditorMapEntityViewHandler viewHandler);

		public abstract void DrawGizmo();

		private void Update()
		{
			DrawGizmo();
		}

		/// <summary>
		/// Moves the gizmo to the middle of the tiles the entity blocks, or onto its own tile when
		/// it blocks none.
		/// </summary>
		protected void TryPlaceInCenter(LevelEditorMapEntityViewHandler viewHandler)
		{
			if (viewHandler?.Entity == null || Converter == null)
			{
				return;
			}

			Vector2Int position = viewHandler.Entity.Position;
			Vector2Int[] points = viewHandler.Entity.GetLocalBlockingPoints();
			if (points == null || points.Length == 0)
			{
				points = new[] { Vector2Int.zero };
			}

			Vector2Int[] distinctPoints = points.Distinct().ToArray();
			float3 sum = float3.zero;
			foreach (Vector2Int point in distinctPoints)
			{
				sum += Converter.PointToWorld((position + point).ToInt2());
			}

			transform.position = sum * (1f / distinctPoints.Length);
		}

		/// <summary>
		/// Colours of the colour indices (TeamColor minus one): Red, Blue, Green, Yellow, Purple,
		/// Orange, Teal, Pink, Gray, Neutral.
		/// </summary>
		private static readonly Color[] TeamColorPalette =
		{
			new Color(0.85f, 0.15f, 0.15f), new Color(0.2f, 0.4f, 0.9f), new Color(0.2f, 0.75f, 0.25f),
			new Color(0.95f, 0.85f, 0.2f), new Color(0.6f, 0.3f, 0.8f), new Color(0.95f, 0.55f, 0.15f),
			new Color(0.15f, 0.7f, 0.7f), new Color(0.95f, 0.5f, 0.7f), new Color(0.5f, 0.5f, 0.5f),
			new Color(0.85f, 0.85f, 0.85f),
		};

		/// <summary>
		/// The colour the starting team plays with on the current map (forced colours included);
		/// neutral and unset teams get the neutral colour.
		/// </summary>
		protected Color GetTeamColor(StartingTeamInfo startingTeam)
		{
			int teamId = startingTeam.Team.GetTeamId();
			int colorIndex = TeamColor.Neutral.GetTeamColorIndex();

			if (teamId >= 0 && Facade?.Serialization?.GetMap() != null)
			{
				colorIndex = Facade.Serialization.GetAllTeamColors()[teamId];
			}

			return colorIndex >= 0 && colorIndex < TeamColorPalette.Length ? TeamColorPalette[colorIndex] : Color.white;
		}
	}
}
