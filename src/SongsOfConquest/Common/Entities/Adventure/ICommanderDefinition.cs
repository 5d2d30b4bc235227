using Fennelia.Utilities;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A commander (wielder).
	/// </summary>
	public interface ICommanderDefinition
	{
		string UniqueName { get; }
		string NameKey { get; }
		int DefinitionFactionIndex { get; }
		bool SelectableInTheLevelEditor { get; }
		/// <summary>The commander's class; lists sort commanders by it.</summary>
		string Class { get; }
		/// <summary>Where a small portrait is centred, relative to the portrait's pivot.</summary>
		Vector2 PortraitPivotOffset { get; }

		CommanderReference GetReference();

		Async<Sprite> LoadPortrait(CommanderPortraitType type);
	}
}
