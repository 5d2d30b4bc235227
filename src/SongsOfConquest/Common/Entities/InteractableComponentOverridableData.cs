using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Whether the entity can be interacted with.
	/// </summary>
	[Serializable]
	public class InteractableComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor]
		public bool Interactable = true;

		/// <summary>
		/// The triggers that fire when a commander interacts with the entity.
		/// </summary>
		[LevelEditor]
		public string TriggerIdentifier = string.Empty;

		[LevelEditor]
		public List<TriggerData> TriggerData = new List<TriggerData>();
	}
}
