using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Research;

namespace SongsOfConquest.Common.GameActions
{
	/// <summary>
	/// Sells research, grouped in categories of stacks.
	/// </summary>
	[Serializable]
	public class BuyResearchActionProvider : IActionProvider
	{
		public List<ResearchCategory> Categories = new List<ResearchCategory>();
	}
}
