using System;
using System.Collections.Generic;

namespace SongsOfConquest.Common.Research
{
	/// <summary>
	/// The steps of one research line, in the order they are bought, under one name.
	/// </summary>
	[Serializable]
	public class ResearchStack
	{
		public string NameKey;
		public List<ResearchDefinition> Definitions = new List<ResearchDefinition>();
	}
}
