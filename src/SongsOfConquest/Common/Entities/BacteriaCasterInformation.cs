using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Who cast an effect; UNDEFINED when unknown.
	/// </summary>
	[Serializable]
	public class BacteriaCasterInformation
	{
		public static readonly BacteriaCasterInformation UNDEFINED = new BacteriaCasterInformation();
	}
}
