using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Converts commanders, troops or structures from one wielder to another.
	/// </summary>
	[Serializable]
	public class ConvertCommanderTriggerData
	{
		public ConvertCommanderType Type;
		public AdventureSpecialEffectType SpecialEffect;
		public SongsOfConquest.Common.CommanderReference ConvertFrom;
		public SongsOfConquest.Common.CommanderReference ConvertTo;
	}
}
