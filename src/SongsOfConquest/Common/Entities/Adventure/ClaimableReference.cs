using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A claimable map entity by identifier.
	/// </summary>
	[Serializable]
	public class ClaimableReference
	{
		public string identifier = string.Empty;
	}
}
