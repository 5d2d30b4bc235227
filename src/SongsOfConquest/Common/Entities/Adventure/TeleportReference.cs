using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A teleport node by identifier.
	/// </summary>
	[Serializable]
	public class TeleportReference
	{
		public string Identifier = string.Empty;
	}
}
