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

		public IDetails GetDetails(ResearchTypes type) => null;

		public IEnumerable<ResearchDefinition> GetAll() => _research;
	}
}
