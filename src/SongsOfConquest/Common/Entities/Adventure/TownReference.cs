using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A town by identifier.
	/// </summary>
	[Serializable]
	public class TownReference
	{
		public string Identifier = string.Empty;
	}
}
