using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A dwelling of random troops.
	/// </summary>
	[Serializable]
	public class IsRandomTroopDwellingComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
