using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Guarded by hostiles.
	/// </summary>
	[Serializable]
	public class IsGuardedComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
