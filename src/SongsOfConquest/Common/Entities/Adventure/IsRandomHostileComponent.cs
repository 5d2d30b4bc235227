using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A hostile army drawn at random.
	/// </summary>
	[Serializable]
	public class IsRandomHostileComponent : AbstractMapEntityComponentBlueprint<IsRandomHostileComponentOverridableData>
	{
	}
}
