using System;
using Fennelia.Utilities;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A commander read from Data/Commanders.json.
	/// </summary>
	[Serializable]
	public class CommanderDefinition : ICommanderDefinition
	{
		public string UniqueName { get; set; }
		public string NameKey { get; set; }
		public int DefinitionFactionIndex { get; set; }
		public bool SelectableInTheLevelEditor { get; set; } = true;
		public bool IsHidden { get; set; }
		public string Class { get; set; }
		public Vector2 PortraitPivotOffset { get; set; }

		public CommanderReference GetReference() => new CommanderReference(UniqueName);

		/// <summary>
		/// Portraits are art that is not shipped: a blank sprite stands in, ready at once.
		/// </summary>
		public Async<Sprite> LoadPortrait(CommanderPortraitType type)
		{
			return Async<Sprite>.MakePrecompleted(Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)));
		}
	}
}
