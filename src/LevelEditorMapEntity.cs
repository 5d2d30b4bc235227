/*
 * Holds an editor map entity as a MapEntityFormat plus a blueprint and its direct children.
 * Position and field access go straight through the format, and the setters raise OnEntityChanged.
 * Blocking and interaction points are gathered from the blueprint's component and from each
 * child's own points, turned into offsets from this entity, and cached on first request. An
 * extension method builds a component's overridable data from the blueprint and fills it from the
 * format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Level Editor-version of MapEntity
	/// </summary>
	public class LevelEditorMapEntity : ILevelEditorMapEntity, ILevelEditorInjectable
	{
		public Action OnEntityChanged { get; set; }
		
		public int Id { get; set; }
		
		/// <summary>
		/// Stored as bytes in the format. The casts keep only the low 8 bits, so a coordinate of
		/// 256 is stored as 0.
		/// </summary>
		public Vector2Int Position { 
			get
			{
				return new Vector2Int(Format.X, Format.Y);
			}
			set
			{
				Format.X = (byte)value.x;
				Format.Y = (byte)value.y;
				OnEntityChanged?.Invoke();
			}
		}
		
		MapEntityFormat _format;
		/// <summary>
		/// Replacing the format raises no OnEntityChanged, unlike the Position and field setters.
		/// </summary>
		public MapEntityFormat Format {
			get
			{
				return _format;
			}
			set
			{
				_format=value;
			}
		}
		public IMapEntityBlueprint Blueprint { get; set; }
		
		/// <summary>
		/// Doesn't include itself or childrens' childrens and so on
		/// </summary>
		public ILevelEditorMapEntity[] ChildEntities { get; set; }

		/// <summary>
		/// Null until first requested; once filled, they stay the same even if Position, children
		/// or blueprint change later.
		/// </summary>
		Vector2Int[] _cachedLocalBlockingPoints;
		Vector2Int[] _cachedLocalInteractionPoints;

		public Vector2Int[] GetLocalBlockingPoints()
		{
			if (_cachedLocalBlockingPoints != null)
				return _cachedLocalBlockingPoints;
			
			var blockingPoints = new List<Vector2Int>();
			
			// Without a LocationComponent the entity contributes no points of its own, only those
			// of its children.
			if (Blueprint.HasComponentBlueprint<LocationComponent>())
			{
				blockingPoints = Blueprint.GetComponentBlueprint<LocationComponent>().LocalBlockingPoints.ToList();
			}
			
			// ChildEntities must be non-null here. A child at (10,4) with local point (0,1), under
			// a parent at (8,4), adds (10,4)+(0,1)-(8,4)=(2,1).
			foreach (var childEntity in ChildEntities)
			{
				var childrenBlockingPoints = childEntity.GetLocalBlockingPoints();
				foreach (var point in childrenBlockingPoints)
				{
					blockingPoints.Add(childEntity.Position + point - Position);
				}
			}

			_cachedLocalBlockingPoints = blockingPoints.ToArray();
			
			return _cachedLocalBlockingPoints;
		}

		public Vector2Int[] GetLocalInteractionPoints()
		{
			if (_cachedLocalInteractionPoints != null)
				return _cachedLocalInteractionPoints;
			
			var interactionPoints = new List<Vector2Int>();
			
			// Same scheme as the blocking points, using InteractableComponent and each child's
			// interaction points.
			if (Blueprint.HasComponentBlueprint<InteractableComponent>())
			{
				interactionPoints = Blueprint.GetComponentBlueprint<InteractableComponent>().LocalInteractionPoints.ToList();
			}
			
			foreach (var childEntity in ChildEntities)
			{
				var childrenInteractionPoints = childEntity.GetLocalInteractionPoints();
				foreach (var point in childrenInteractionPoints)
				{
					interactionPoints.Add(childEntity.Position + point - Position);
				}
			}
			
			_cachedLocalInteractionPoints = interactionPoints.ToArray();
			
			return _cachedLocalInteractionPoints;
		}

		public MapEntityFormat[] GetAllFormats()
		{
			// This entity's format comes first, then each child's formats in depth-first order,
			// since each child adds its own subtree.
			var formats = new List<MapEntityFormat>();
			formats.Add(Format);
			
			foreach (var entity in ChildEntities)
			{
				formats.AddRange(entity.GetAllFormats());
			}

			return formats.ToArray();
		}

		public void SetField(string componentIdentifier, string fieldIdentifier, object value, IObjectSerializer objectSerializer)
		{
			// Writes and override changes raise OnEntityChanged; the getters below do not.
			Format.SetField(componentIdentifier, fieldIdentifier, value, objectSerializer);
			OnEntityChanged?.Invoke();
		}

		public object GetFieldValue(string componentIdentifier, string fieldIdentifier, IObjectSerializer objectSerializer)
		{
			return Format.GetFieldValue(componentIdentifier, fieldIdentifier, objectSerializer);
		}

		public bool GetFieldOverridden(string componentIdentifier, string fieldIdentifier)
		{
			return Format.GetFieldOverridden(componentIdentifier, fieldIdentifier);
		}

		public void SetFieldOverridden(string componentIdentifier, string fieldIdentifier, bool value)
		{
			Format.SetFieldOverridden(componentIdentifier, fieldIdentifier, value);
			OnEntityChanged?.Invoke();
		}
	}
	
	public static class LevelEditorMapEntityExtensions
	{
		public static bool TryCreateOverridableDataForComponent<TComponentBlueprint, TData>
			(this ILevelEditorMapEntity entity, IObjectSerializer objectSerializer, out TData data)
			where TComponentBlueprint : class, IMapEntityComponentBlueprint
			where TData : class, IMapEntityComponentOverridableData
		{
			// Returns false with null data when the blueprint has no such component. Otherwise the
			// component creates the data and the entity's format fills it.
			if (!entity.Blueprint.HasComponentBlueprint<TComponentBlueprint>())
			{
				data = default(TData);
				return false;
			}
			
			var component = entity.Blueprint.GetComponentBlueprint<TComponentBlueprint>();
			data = component.CreateOverridableData() as TData;
			
			entity.Format.PopulateOverridableData(objectSerializer, data);
			
			return true;
		}
	}
}
