/*
 * Pairs a resource type with a signed amount; GetLocalizationKey builds its key from the type's
 * name, as Resources/<type>/Name.
 */
using System;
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
