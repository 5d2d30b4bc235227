using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A hostile by identifier.
	/// </summary>
	[Serializable]
	public class HostileReference
	{
		public string name = string.Empty;
	}
}
