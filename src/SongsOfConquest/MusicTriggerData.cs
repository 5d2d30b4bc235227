using System;
using System.Collections.Generic;
using System.Linq;
using Fennelia.Sound;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Penalties;
using SongsOfConquest.Common.Dialogue;
using SongsOfConquest.Common.Economy;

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
