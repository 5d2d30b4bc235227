using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Marks the tiles that the random map generator keeps around a map entity; it holds nothing
	/// the level editor shows.
	/// </summary>
	[Serializable]
	public class RandomMapStampComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
