using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A map entity that may start broken, chosen at random when the game starts.
	/// </summary>
	[Serializable]
	public class IsRandomBrokenComponent : AbstractMapEntityComponentBlueprint<IsRandomBrokenComponentOverridableData>
	{
	}
}
