using System;
using System.Collections.Generic;

namespace SongsOfConquest.Common.Research
{
	/// <summary>
	/// A group of research stacks offered together by a research building.
	/// </summary>
	[Serializable]
	public class ResearchCategory
	{
		public List<ResearchStack> Stacks = new List<ResearchStack>();
	}
}
