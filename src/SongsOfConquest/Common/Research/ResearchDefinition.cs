using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Details;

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
