using System;

namespace SongsOfConquest
{
	/// <summary>
	/// Shows the popup of a landscaper.
	/// </summary>
	[Serializable]
	public class LandscaperTriggerData
	{
		public string Identifier = string.Empty;
	}
}
