using System;

namespace SongsOfConquest
{
	/// <summary>
	/// Shows or hides a story actor.
	/// </summary>
	[Serializable]
	public class StoryActorTriggerData
	{
		public string Identifier = string.Empty;
		public bool IsVisible = true;
		/// <summary>
		/// Shows or hides the actor without its appear or vanish effect.
		/// </summary>
		public bool SuppressEffect;
	}
}
