using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Fires its triggers at the start.
	/// </summary>
	[Serializable]
	public class AutoTriggerComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
