using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The colours of a team.
	/// </summary>
	[Serializable]
	public class ColorCollection
	{
	}
}
