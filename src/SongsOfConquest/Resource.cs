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
	/// An amount of one resource.
	/// </summary>
	[Serializable]
	public class Resource
	{
		public ResourceType Type;
		public int Amount;

		public Resource()
		{
		}

		public Resource(ResourceType type, int amount)
		{
			Type = type;
			Amount = amount;
		}

		public string GetLocalizationKey() => $"Resources/{Type}/Name";
	}
}
