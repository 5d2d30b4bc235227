using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A broken map entity by identifier.
	/// </summary>
	[Serializable]
	public class IsBrokenReference
	{
		public string name = string.Empty;
	}
}
