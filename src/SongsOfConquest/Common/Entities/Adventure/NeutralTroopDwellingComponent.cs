using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A dwelling of neutral troops.
	/// </summary>
	[Serializable]
	public class NeutralTroopDwellingComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
