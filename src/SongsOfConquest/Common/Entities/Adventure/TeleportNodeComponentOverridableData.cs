using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A teleport node and the node it leads to.
	/// </summary>
	[Serializable]
	public class TeleportNodeComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public string Name = string.Empty;
		[LevelEditor] public TeleportReference Target = new TeleportReference();
	}
}
