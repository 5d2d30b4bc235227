using System;
using System.Collections.Generic;
using System.Linq;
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
