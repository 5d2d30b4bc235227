using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Belongs to a faction.
	/// </summary>
	[Serializable]
	public class FactionComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
