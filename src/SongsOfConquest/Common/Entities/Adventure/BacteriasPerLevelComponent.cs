using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Effects given per level.
	/// </summary>
	[Serializable]
	public class BacteriasPerLevelComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
