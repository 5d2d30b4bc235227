using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common.Research
{
	/// <summary>
	/// The research of Data/Research.json.
	/// </summary>
	[Serializable]
	public class ResearchLookup : IResearchLookup
	{
		[Serializable]
		public class ResearchData
		{
			public List<ResearchDefinition> Research = new List<ResearchDefinition>();
		}

		private readonly List<ResearchDefinition> _research = ContentJson.Load<ResearchData>("Research.json").Research;

		public ResearchDefinition GetDefinition(ResearchTypes type) => _research.FirstOrDefault(x => x.ResearchType == type) ?? new ResearchDefinition { ResearchType = type, NameKey = $"Research/{type}/Name" };

		/// <summary>
		/// The research's name and description; none for a type the data does not hold.
		/// </summary>
		public IDetails GetDetails(ResearchTypes type) => _research.Any(x => x.ResearchType == type) ? new PlainTextDetails { TitleKey = GetDefinition(type).NameKey, TextKey = $"Research/{type}/Description" } : null;
	}
}
