using System;

namespace SongsOfConquest
{
	/// <summary>
	/// A story objective added by a trigger or reward.
	/// </summary>
	[Serializable]
	public class StoryObjectiveData
	{
		public string DisplayName = string.Empty;
	}
}
