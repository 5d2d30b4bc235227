using System;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The tiles from which a map entity is interacted with, relative to its position.
	/// </summary>
	[Serializable]
	public class InteractableComponent : AbstractMapEntityComponentBlueprint<InteractableComponentOverridableData>
	{
		public Vector2Int[] LocalInteractionPoints = Array.Empty<Vector2Int>();
	}
}
