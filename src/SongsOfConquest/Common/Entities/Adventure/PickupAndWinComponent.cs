using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Picking it up wins the game.
	/// </summary>
	[Serializable]
	public class PickupAndWinComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
