using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A teleporter.
	/// </summary>
	[Serializable]
	public class TeleportComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
