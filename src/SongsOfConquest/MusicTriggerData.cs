using System;
using Fennelia.Sound;

namespace SongsOfConquest
{
	/// <summary>
	/// Changes the music.
	/// </summary>
	[Serializable]
	public class MusicTriggerData
	{
		public MusicType Type;
	}
}
