using System;

namespace SongsOfConquest.Common.Research
{
	/// <summary>
	/// A research read from Data/Research.json.
	/// </summary>
	[Serializable]
	public class ResearchDefinition
	{
		public ResearchTypes ResearchType;
		public string NameKey;
		public FactionTypes Faction;
	}
}
